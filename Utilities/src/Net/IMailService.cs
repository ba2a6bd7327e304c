/*
 * Declares an asynchronous operation that sends one MailRequest.
 */
using System.Threading.Tasks;

namespace Utilities.Net 
{
    public interface IMailService
    {
        Task SendEmailAsync(MailRequest mailRequest);
    }
}
