/*
 * Maps a row of the Service table, keyed by ServiceId, to read-only properties. The controller
 * loads into a ServiceCollection the rows that a Query built by the caller selects.
 */
using System;
using SubSonic;

namespace Bralafen.DAL
{
    /// <summary>
    /// A service of a supplier, with its price and a special price that applies between two dates.
    /// </summary>
    public class Service : ActiveRecord<Service>
    {
        public static readonly TableSchema.Table Schema = new TableSchema.Table("Service", "ServiceId");

        public static class Columns
        {
            /// <summary>
            /// No property here reads LegalEntityId or PublishItem; they serve only as column names
            /// for query filters.
            /// </summary>
            public const string LegalEntityId = "LegalEntityId";
            public const string PublishItem = "PublishItem";
            public const string Name = "Name";
        }

        public Service() : base(Schema) { }

        public Service(object serviceId) : base(Schema, serviceId) { }

        public int ServiceId { get { return GetColumnValue<int>("ServiceId"); } }

        public string Name { get { return GetColumnValue<string>(Columns.Name); } }

        public decimal Price { get { return GetColumnValue<decimal>("Price"); } }

        /// <summary>
        /// SpecialPrice, SpecialStart and SpecialEnd are nullable, so a service with no special, or
        /// with an open-ended special period, can be told apart from a zero price or date.
        /// </summary>
        public decimal? SpecialPrice { get { return GetColumnValue<decimal?>("SpecialPrice"); } }

        public DateTime? SpecialStart { get { return GetColumnValue<DateTime?>("SpecialStart"); } }

        public DateTime? SpecialEnd { get { return GetColumnValue<DateTime?>("SpecialEnd"); } }
    }

    public class ServiceCollection : ActiveList<Service, ServiceCollection> { }

    public class ServiceController
    {
        public ServiceCollection FetchByQuery(Query query)
        {
            return new ServiceCollection().Load(query);
        }
    }
}
