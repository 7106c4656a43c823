using SubSonic;

namespace DAL
{
    /// <summary>
    /// A photo of a product: the file uploads/ItemId/Filename, found at the URL Path.
    /// </summary>
    public class Photo : ActiveRecord<Photo>
    {
        public static readonly TableSchema.Table Schema = new TableSchema.Table("Photo", "PhotoId");

        public static class Columns
        {
            public const string ItemId = "ItemId";
        }

        public Photo() : base(Schema) { }

        public int ItemId { get { return GetColumnValue<int>(Columns.ItemId); } }

        public string Filename { get { return GetColumnValue<string>("Filename"); } }

        public string Path { get { return GetColumnValue<string>("Path"); } }
    }

    public class PhotoCollection : ActiveList<Photo, PhotoCollection> { }
}
