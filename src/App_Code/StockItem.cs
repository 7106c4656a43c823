/*
 * Maps a row of the StockItem table, keyed by ItemId, to read-only product properties. The
 * controller loads into a StockItemCollection the rows that a Query built by the caller selects.
 */
using System;
using SubSonic;

namespace Bralafen.DAL
{
    /// <summary>
    /// A product of a supplier, with its price and a special price that applies between two dates.
    /// </summary>
    public class StockItem : ActiveRecord<StockItem>
    {
        public static readonly TableSchema.Table Schema = new TableSchema.Table("StockItem", "ItemId");

        public static class Columns
        {
            /// <summary>
            /// Unlike Service, Columns holds no Name here, so filters on this table can use only
            /// the supplier key and the PublishItem column.
            /// </summary>
            public const string LegalEntityId = "LegalEntityId";
            public const string PublishItem = "PublishItem";
        }

        public StockItem() : base(Schema) { }

        public StockItem(object itemId) : base(Schema, itemId) { }

        public int ItemId { get { return GetColumnValue<int>("ItemId"); } }

        public string Name { get { return GetColumnValue<string>("Name"); } }

        /// <summary>
        /// The normal price column is SellingPricePerUnit, where Service uses Price; the nullable
        /// special fields below follow the same pattern as Service.
        /// </summary>
        public decimal SellingPricePerUnit { get { return GetColumnValue<decimal>("SellingPricePerUnit"); } }

        public decimal? SpecialPrice { get { return GetColumnValue<decimal?>("SpecialPrice"); } }

        public DateTime? SpecialStart { get { return GetColumnValue<DateTime?>("SpecialStart"); } }

        public DateTime? SpecialEnd { get { return GetColumnValue<DateTime?>("SpecialEnd"); } }
    }

    public class StockItemCollection : ActiveList<StockItem, StockItemCollection> { }

    public class StockItemController
    {
        public StockItemCollection FetchByQuery(Query query)
        {
            return new StockItemCollection().Load(query);
        }
    }
}
