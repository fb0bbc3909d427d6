/*
 * An uploaded file's name and stored path with its media type. Media/GetByFilename matches
 * FileName exactly as it is now.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class Medium
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string Path { get; set; }
        public int MediaTypeId { get; set; }
        public MediaType MediaType { get; set; }
    }
}
