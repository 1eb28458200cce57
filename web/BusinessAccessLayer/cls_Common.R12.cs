using System;
using System.Configuration;
using System.Net.Mail;

/// <summary>Sending the pages' e-mails (issue 12: the late-in reason to the approver).</summary>
public partial class cls_Common
{
    /// <summary>Sends the message through the SMTP server of the settings SmtpHost and SmtpPort (web.config), as HTML.</summary>
    public void SendMail(MailMessage mailMessage)
    {
        mailMessage.IsBodyHtml = true;
        using (SmtpClient client = new SmtpClient(ConfigurationManager.AppSettings["SmtpHost"], Convert.ToInt32(ConfigurationManager.AppSettings["SmtpPort"])))
        {
            client.Send(mailMessage);
        }
    }
}
