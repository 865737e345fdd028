/*
 * Asset holding the inbox; Initialize discards the current list and fills it with fifteen
 * generated test mails from MailFactory.
 */
using System.Collections.Generic;
using Runtime.Calvivik.HeroesFacade.Interactables.Mail;
using UnityEngine;

namespace Runtime.Calvivik.HeroesFacade.ScriptableObjects
{
    [CreateAssetMenu(fileName = "MailData", menuName = "ScriptableObjects/MailData", order = 1)]
    public class MailData : ScriptableObject
    {
        public List<Mail> Mails;

        public void Initialize()
        {
            Mails = MailFactory.CreateMockedMails(15);
        }
    }
}
