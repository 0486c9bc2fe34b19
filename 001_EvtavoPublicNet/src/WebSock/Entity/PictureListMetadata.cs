/*
 * Holds the pictures of a list; the list starts empty, so items can be added at once.
 */
using System.Collections.Generic;

namespace Evtavo.Public.Net.WebSock.Entity
{
    public class PictureListMetadata
    {
        public List<Picture> pictureList = new List<Picture>();
    }
}
