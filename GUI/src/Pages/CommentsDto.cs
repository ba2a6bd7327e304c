/*
 * Holds one comment on an activity with a notificationDto and language fields, plus fileDto
 * entries pairing each file name with its description.
 */
using System.Collections.Generic; 

namespace GUI.Pages
{
    public class CommentsDto
    {      
        public int actId { get; set; }
        public int user { get; set; }
        public string komentar { get; set; }
        public notificationDto notificationDto { get; set; }        
        public string language { get; set; }
        public string languageCode { get; set; }    
        /// <summary>
        /// Stays null until a caller assigns it, since nothing here creates the list.
        /// </summary>
        public List<fileDto> filenamesDto { get; set; }        
        public string virthPath { get; set; }
    }
    public class fileDto
    {
        public string fileName { get; set; }
        public string fileDesc { get; set; }
    }
}
