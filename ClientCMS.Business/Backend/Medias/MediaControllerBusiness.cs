/*
 * Creates, looks up and updates media records and checks media types; none of these queries filter
 * on a deleted flag.
 */
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;

namespace ClientCMS.Business.Backend.Medias
{
    public class MediaControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public MediaControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public Medium Add(Medium medium)
        {
            // Three fields are copied into a new entity, so a caller-sent Id is ignored and the
            // database assigns one, which the returned object holds after SaveChanges.
            Medium newMedium = new Medium
            {
                FileName = medium.FileName,
                Path = medium.Path,
                MediaTypeId = medium.MediaTypeId
            };
            _context.Medium.Add(newMedium);
            _context.SaveChanges();
            return newMedium;
        }

        public Medium GetByFilename(string fileName)
        {
            // Matches the file name exactly and returns null when none match. With no ordering,
            // which of several rows sharing a name comes back is not fixed.
            return _context.Medium.FirstOrDefault(m => m.FileName == fileName);
        }

        public MediaType GetImageMediaType()
        {
            // Finds the media type whose Name is exactly Image; returns null when no such row
            // exists.
            return _context.MediaType.FirstOrDefault(t => t.Name == "Image");
        }

        public Medium Update(Medium medium)
        {
            // Returns null when the id is unknown; otherwise returns the tracked entity after its
            // three fields are saved.
            Medium existing = _context.Medium.FirstOrDefault(m => m.Id == medium.Id);
            if (existing == null)
            {
                return null;
            }
            existing.FileName = medium.FileName;
            existing.Path = medium.Path;
            existing.MediaTypeId = medium.MediaTypeId;
            _context.SaveChanges();
            return existing;
        }

        public bool IsExist(int id)
        {
            return _context.Medium.Any(m => m.Id == id);
        }

        public bool IsExistMediaType(int id)
        {
            return _context.MediaType.Any(t => t.Id == id);
        }
    }
}
