/*
 * Maps a row of the PhotoService table, keyed by PhotoServiceId, to read-only properties for its
 * service, file name and URL path, and names a list type for sets of these rows. Only ServiceId is
 * listed in Columns, for use in filters.
 */
using SubSonic;

namespace DAL
{
    /// <summary>
    /// A photo of a service: the file uploads/ServiceId/Filename, found at the URL Path.
    /// </summary>
    public class PhotoService : ActiveRecord<PhotoService>
    {
        public static readonly TableSchema.Table Schema = new TableSchema.Table("PhotoService", "PhotoServiceId");

        public static class Columns
        {
            public const string ServiceId = "ServiceId";
        }

        public PhotoService() : base(Schema) { }

        public int ServiceId { get { return GetColumnValue<int>(Columns.ServiceId); } }

        public string Filename { get { return GetColumnValue<string>("Filename"); } }

        public string Path { get { return GetColumnValue<string>("Path"); } }
    }

    public class PhotoServiceCollection : ActiveList<PhotoService, PhotoServiceCollection> { }
}
