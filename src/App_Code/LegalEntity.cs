/*
 * Reads suppliers from the LegalEntity table, keyed by LegalEntityId. A record built from a key
 * exposes the name, logo path, telephone and e-mail as read-only properties. The controller loads
 * into a collection the rows that a Query built by the caller selects.
 */
using SubSonic;

namespace Bralafen.DAL
{
    /// <summary>
    /// A supplier: its name, logo and contact details.
    /// </summary>
    public class LegalEntity : ActiveRecord<LegalEntity>
    {
        public static readonly TableSchema.Table Schema = new TableSchema.Table("LegalEntity", Columns.LegalEntityId);

        public static class Columns
        {
            public const string LegalEntityId = "LegalEntityId";
            public const string Name = "Name";
        }

        public LegalEntity() : base(Schema) { }

        public LegalEntity(object legalEntityId) : base(Schema, legalEntityId) { }

        public string Name { get { return GetColumnValue<string>(Columns.Name); } }

        /// <summary>
        /// LogoPath, Telephone and Email name their columns inline rather than through Columns, so
        /// a renamed column must be changed in each of these properties.
        /// </summary>
        public string LogoPath { get { return GetColumnValue<string>("LogoPath"); } }

        public string Telephone { get { return GetColumnValue<string>("Telephone"); } }

        public string Email { get { return GetColumnValue<string>("Email"); } }
    }

    public class LegalEntityCollection : ActiveList<LegalEntity, LegalEntityCollection> { }

    public class LegalEntityController
    {
        public LegalEntityCollection FetchByQuery(Query query)
        {
            return new LegalEntityCollection().Load(query);
        }
    }
}
