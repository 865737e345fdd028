/*
 * Builds a list of test mails with numbered senders, timestamps ten minutes apart going back from
 * now, and random flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.Interactables.Mail
{
    public static class MailFactory
    {
        public static List<Mail> CreateMockedMails(int count)
        {
            var mails = new List<Mail>();
            for (var i = 0; i < count; i++)
            {
                // Range(0, 100) yields 0 to 99, giving about a 33 percent chance of spam and 10
                // percent each for marked and responded. Mail 1 (i = 0) is read and received now;
                // mail 2 is unread and ten minutes older.
                mails.Add(new Mail
                {
                    Sender = $"Sender {i + 1}",
                    Summary = $"This is a summary of mail {i + 1}",
                    ReceiveTime = DateTime.Now.AddMinutes(-i * 10),
                    IsSpam = UnityEngine.Random.Range(0, 100) < 33,
                    MarkedAsSpam = UnityEngine.Random.Range(0, 100) < 10,
                    Responded = UnityEngine.Random.Range(0, 100) < 10,
                    // After the two setters above, which mark the mail read.
                    IsRead = i % 2 == 0,
                    Deleted = false
                });
            }
            return mails;
        }
    }
}
