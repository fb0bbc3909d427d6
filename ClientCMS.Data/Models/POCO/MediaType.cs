/*
 * A kind of media file. The context seeds Image with id 1.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class MediaType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
