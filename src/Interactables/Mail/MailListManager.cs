/*
 * UI Toolkit list of mails, oldest first with deleted ones hidden, whose buttons reply, toggle the
 * spam mark or delete. Each of these actions is scored into the player's PlayerData. The player is
 * found in Start through a GameObject named PlayerObject. The mail list is read from GameManager
 * on every redraw, so both must exist by then. Double-clicking an item marks it read, and every
 * action rebuilds the whole list, header row included.
 */
using System.Linq;
using Runtime.Calvivik.HeroesFacade.Character.Player;
using Runtime.Calvivik.HeroesFacade.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace Runtime.Calvivik.HeroesFacade.Interactables.Mail
{
    public class MailListManager : MonoBehaviour
    {
        private VisualElement mailList;
        private PlayerData playerData;

        private void Start()
        {
            // GameObject.Find returns null when no active object has this exact name, and the
            // chain then throws. Player.Start must also have run first, or GetData returns null.
            playerData = GameObject
                .Find("PlayerObject")
                .GetComponent<Player>()
                .GetData();

            var root = GetComponent<UIDocument>().rootVisualElement;

            mailList = root.Q<VisualElement>("MailList");
            CreateHeader();
            DisplayMails();
        }

        private void CreateHeader()
        {
            var headerRow = new VisualElement();
            headerRow.AddToClassList("mail-header");
            headerRow.Add(CreateLabel("Sender", "sender-label"));
            headerRow.Add(CreateLabel("Summary", "summary-label"));
            headerRow.Add(CreateLabel("Received", "receive-time-label"));
            // The empty buttons container mirrors the item rows, which end in a buttons container.
            var buttons = new VisualElement();
            buttons.AddToClassList("buttons");
            headerRow.Add(buttons);
            mailList.Add(headerRow);
        }

        private static Label CreateLabel(string text, params string[] classNames)
        {
            var label = new Label(text);
            foreach (var className in classNames)
            {
                label.AddToClassList(className);
            }

            return label;
        }

        private void DisplayMails()
        {
            // OrderBy sorts ascending and is stable, so older mail comes first and mails with
            // equal times keep their stored order. The result is a new list, so GameManager's list
            // order is unchanged.
            var sortedMails = GameManager.Instance.Mails.OrderBy(mail => mail.ReceiveTime).ToList();
            mailList.Clear();
            CreateHeader();

            var filteredMails = sortedMails.Where(mail => !mail.Deleted);
            foreach (var mail in filteredMails)
            {
                mailList.Add(CreateMailItem(mail));
            }
        }

        private VisualElement CreateMailItem(Mail mail)
        {
            var mailItem = new VisualElement();
            mailItem.AddToClassList("mail-item");
            
            mailItem.Add(CreateLabel(mail.Sender, "sender-label", "mail-label"));
            mailItem.Add(CreateLabel(mail.Summary, "summary-label", "mail-label"));
            // The label shows a two-digit month and day, then 24-hour hours and minutes, with no
            // year.
            mailItem.Add(CreateLabel(mail.ReceiveTime.ToString("MM-dd HH:mm"), "receive-time-label", "mail-label"));

            var buttons = new VisualElement();
            buttons.AddToClassList("buttons");
            buttons.Add(CreateIconButton("↩", mail.CanRespond(), () => ReplyToMail(mail)));
            buttons.Add(CreateIconButton("⚠", mail.CanMarkAsSpam(), () => ToggleSpamStatus(mail)));
            buttons.Add(CreateIconButton("✗", mail.CanDelete(), () => DeleteMail(mail)));
            mailItem.Add(buttons);

            // Read state and the spam mark are shown only through style classes.
            mailItem.AddToClassList(mail.IsRead ? "read-mail" : "new-mail");
            if (mail.MarkedAsSpam)
            {
                mailItem.AddToClassList("spam-mail");
            }

            mailItem.RegisterCallback<ClickEvent>(evt =>
            {
                // Only a click whose clickCount is exactly 2 counts; single clicks and a third
                // rapid click are ignored.
                if (evt.clickCount != 2) return;
                
                // MarkAsRead rebuilds the list before OpenMail runs, so this element is already
                // detached when the mail is logged.
                MarkAsRead(mail);
                OpenMail(mail);
            }, TrickleDown.NoTrickleDown);

            return mailItem;
        }

        private static Button CreateIconButton(string text, bool enabled, System.Action onClick)
        {
            var button = new Button(onClick)
            {
                text = text,
            };
            
            button.AddToClassList("icon-button");
            button.SetEnabled(enabled);
            
            return button;
        }

        private void MarkAsRead(Mail mail)
        {
            mail.IsRead = true;
            DisplayMails();
        }

        private static void OpenMail(Mail mail)
        {
            Debug.Log("Opening mail: " + mail.Summary);
        }

        private void ReplyToMail(Mail mail)
        {
            // Responded is set first, so both inner checks always pass. Each press of Reply adds
            // 15 penalty on true spam, or 10 points on any other mail.
            mail.Responded = true;
            if (mail.IsSpam)
            {
                if (mail.Responded)
                {
                    playerData.UpdatePenalty(15);
                }
            }
            else
            {
                if (mail.Responded)
                {
                    playerData.UpdatePoints(10);
                }
            }

            DisplayMails();
        }

        private void ToggleSpamStatus(Mail mail)
        {
            mail.MarkedAsSpam = !mail.MarkedAsSpam;
            // Marking a genuine mail as spam adds 5 penalty, and unmarking it takes the 5 back.
            // Toggling true spam has no score effect. Example: mark, unmark, mark nets +5.
            if (!mail.IsSpam)
            {
                playerData.UpdatePenalty(mail.MarkedAsSpam ? +5 : -5);
            }
            DisplayMails();
        }

        private void DeleteMail(Mail mail)
        {
            mail.Deleted = true;
            // Deleting genuine mail costs 3 penalty, and the next redraw hides the deleted item.
            if (!mail.IsSpam)
            {
                playerData.UpdatePenalty(3);
            }
            DisplayMails();
        }

        public void ReceiveNewMail(Mail newMail)
        {
            // The mail is appended to GameManager's list, but the redraw sorts by time, so a new
            // mail with an older timestamp appears above newer ones.
            GameManager.Instance.Mails.Add(newMail);
            DisplayMails(); // Refresh list when a new mail arrives
        }
    }
}
