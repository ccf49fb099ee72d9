// Stand-in for the AE.Net.Mail package (not served here): only the members that GMailSender
// calls. Save hands the MIME writing to the served MimeKit and keeps the Subject as given.
using System.Collections.Generic;
using System.IO;
using System.Text;
using MimeKit;

namespace AE.Net.Mail
{
    public class MailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<System.Net.Mail.MailAddress> To { get; } = new List<System.Net.Mail.MailAddress>();
        public List<Attachment> Attachments { get; } = new List<Attachment>();

        public void Save(TextWriter writer)
        {
            var message = new MimeMessage();
            message.Subject = Subject;
            foreach (var to in To)
                message.To.Add(new MailboxAddress(to.DisplayName, to.Address));
            var multipart = new Multipart("mixed");
            multipart.Add(new TextPart("plain") { Text = Body });
            foreach (var attachment in Attachments)
                multipart.Add(attachment.Part);
            message.Body = multipart;
            using (var stream = new MemoryStream())
            {
                message.WriteTo(stream);
                writer.Write(Encoding.UTF8.GetString(stream.ToArray()));
            }
        }
    }

    public class Attachment
    {
        internal readonly MimePart Part;

        /// <summary>
        /// A contentType without '/' (the caller passes "attachment") takes the type of the file name.
        /// </summary>
        public Attachment(byte[] data, string contentType, string name, bool isAttachment)
        {
            Part = new MimePart(contentType.Contains("/") ? contentType : MimeTypes.GetMimeType(name))
            {
                Content = new MimeContent(new MemoryStream(data)),
                ContentDisposition = new ContentDisposition(isAttachment ? ContentDisposition.Attachment : ContentDisposition.Inline),
                ContentTransferEncoding = ContentEncoding.Base64,
                FileName = name
            };
        }
    }
}
