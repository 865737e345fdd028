/*
 * Holds one mail's state for the inbox and for scoring. Marking as spam or responding also marks
 * the mail read. The Can methods gate actions: nothing works on a deleted mail, a responded mail
 * cannot be marked as spam, and a mail marked as spam cannot be answered.
 */
using System;
using UnityEngine;
using UnityEngine.UIElements;

namespace Runtime.Calvivik.HeroesFacade.Interactables.Mail
{
    public class Mail
    {
        private bool markedAsSpam;
        private bool responded;

        public string Sender { get; set; }
        public string Summary { get; set; }
        public DateTime ReceiveTime { get; set; }
        public bool IsRead { get; set; }
        public bool IsSpam { get; set; }
        public bool MarkedAsSpam
        {
            get => markedAsSpam;
            set
            {
                markedAsSpam = value;
                // Runs on any assignment, including false, so clearing the flag still leaves the
                // mail read.
                IsRead = true;
            }
        }

        public bool Responded
        {
            get => responded;
            set
            {
                responded = value;
                IsRead = true;
            }
        }

        public bool Deleted { get; set; }

        public bool CanRespond()
        {
            return !MarkedAsSpam && !Deleted && !Responded;
        }

        public bool CanDelete()
        {
            return !Deleted;
        }

        public bool CanMarkAsSpam()
        {
            return !Deleted && !Responded;    
        }

        public override string ToString()
        {
            return $"Mail from {Sender} received at {ReceiveTime} with summary: {Summary}";
        }
    }
}
