/*
 * Runs the computer's tabbed UI Toolkit panel. When enabled, the component hides the document root
 * and passes it to a controller. The controller registers click handlers on every Label with the
 * tab class and on the exit button. Tabs and content panels are paired by name, and the selection
 * lives entirely in USS classes: the selected tab carries one class and hidden content carries
 * another. Exit hides the panel and notifies the player.
 */
using UnityEngine;
using UnityEngine.UIElements;

namespace Runtime.Calvivik.HeroesFacade.Interactables
{
    public class ComputerMenu : MonoBehaviour
    {
        private void OnEnable()
        {
            var documentRootVisualElement = GetComponent<UIDocument>().rootVisualElement;
            documentRootVisualElement.style.display = DisplayStyle.None;
            // The controller is not stored in a field; the registered callbacks keep it alive
            // through their delegates.
            var controller = new ComputerMenuController(documentRootVisualElement);
            controller.RegisterCallbacks();
        }
    }
    
    public class ComputerMenuController
    {
        private const string TabClassName = "tab";
        private const string CurrentlySelectedTabClassName = "currentlySelectedTab";
        private const string UnselectedContentClassName = "unselectedContent";
        private const string TabNameSuffix = "Tab";
        private const string ContentNameSuffix = "Content";
        
        private readonly VisualElement root;

        public ComputerMenuController(VisualElement root)
        {
            this.root = root;
        }
        
        public void RegisterCallbacks()
        {
            RegisterTabCallbacks();
            RegisterExitButtonCallback();
        }

        private void RegisterExitButtonCallback()
        {
            root.Q<Button>("ExitButton").RegisterCallback<ClickEvent>(ExitButtonOnClick);
        }

        private void ExitButtonOnClick(ClickEvent evt)
        {
            var player = GameObject.Find("PlayerObject").GetComponent<Character.Player.Player>();
            player.GetComponent<Character.Player.PlayerControllerScript>().NotifyCustomNotification("Enough for now. What else is there to do?");
            // Hides the panel by display style only; the GameObject stays enabled.
            root.style.display = DisplayStyle.None;
        }

        private void RegisterTabCallbacks()
        {
            GetAllTabs().ForEach(tab => tab.RegisterCallback<ClickEvent>(TabOnClick));
        }

        /// <summary>
        /// currentTarget is the Label the handler was registered on, not the child that was hit.
        /// Clicking the tab that is already selected does nothing; otherwise every other selected
        /// tab is unselected first, so only one stays marked.
        /// </summary>
        private void TabOnClick(ClickEvent evt)
        {
            var clickedTab = evt.currentTarget as Label;
            if (TabIsCurrentlySelected(clickedTab))
            {
                return;
            }
            
            GetAllTabs()
                .Where(tab => tab != clickedTab && TabIsCurrentlySelected(tab))
                .ForEach(UnselectTab);
            SelectTab(clickedTab);
        }

        private static bool TabIsCurrentlySelected(Label tab)
        {
            return tab.ClassListContains(CurrentlySelectedTabClassName);
        }

        private UQueryBuilder<Label> GetAllTabs()
        {
            return root.Query<Label>(className: TabClassName);
        }

        private void SelectTab(Label tab)
        {
            tab.AddToClassList(CurrentlySelectedTabClassName);
            FindContent(tab).RemoveFromClassList(UnselectedContentClassName);
        }

        private void UnselectTab(Label tab)
        {
            tab.RemoveFromClassList(CurrentlySelectedTabClassName);
            FindContent(tab).AddToClassList(UnselectedContentClassName);
        }

        private static string GenerateContentName(Label tab)
        {
            // For example, a tab named MailTab maps to MailContent; every occurrence of Tab in the
            // name is replaced.
            return tab.name.Replace(TabNameSuffix, ContentNameSuffix);
        }

        private VisualElement FindContent(Label tab)
        {
            return root.Q(GenerateContentName(tab));
        }
    }
}
