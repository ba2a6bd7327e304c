/*
 * Pairs one message with a list of integer user ids.
 */
using System.Collections.Generic;

namespace GUI.Pages
{
    public class notificationDto
    {
        public List<int> usersDto { get; set; }        
        public string message { get; set; }
    }

}
