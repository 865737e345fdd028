// Stand-in for Unity's UI Toolkit: an element tree with names, classes and enabled state, click
// events that bubble from the element up through its parents, queries, UIDocument, and a
// VisualTreeAsset read from a .uxml file (VisualElement, Label and Button; Style ignored).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine.UIElements
{
    public enum DisplayStyle
    {
        Flex,
        None
    }

    public enum TrickleDown
    {
        NoTrickleDown,
        TrickleDown
    }

    public delegate void EventCallback<in TEventType>(TEventType evt);

    public interface IStyle
    {
        DisplayStyle display { get; set; }
    }

    public abstract class EventBase
    {
        public VisualElement currentTarget { get; internal set; }
    }

    public class ClickEvent : EventBase
    {
        public int clickCount { get; set; } = 1;
    }

    public class VisualElement
    {
        private readonly List<VisualElement> children = new();
        private readonly List<string> classes = new();
        private readonly List<Action<EventBase>> callbacks = new();

        public string name { get; set; }
        public VisualElement parent { get; private set; }
        public IStyle style { get; } = new InlineStyle();
        public bool enabledSelf { get; private set; } = true;
        public bool enabledInHierarchy => enabledSelf && (parent == null || parent.enabledInHierarchy);

        public IEnumerable<VisualElement> Children() => children;

        public IEnumerable<string> GetClasses() => classes;

        public void Add(VisualElement child)
        {
            child.parent?.children.Remove(child);
            child.parent = this;
            children.Add(child);
        }

        public void Clear()
        {
            children.ForEach(c => c.parent = null);
            children.Clear();
        }

        public void SetEnabled(bool value) => enabledSelf = value;

        public void AddToClassList(string className)
        {
            if (!classes.Contains(className))
                classes.Add(className);
        }

        public void RemoveFromClassList(string className) => classes.Remove(className);

        public bool ClassListContains(string className) => classes.Contains(className);

        /// <summary>
        /// The trickle-down choice is ignored and every callback runs as the event bubbles up,
        /// unlike Unity, which runs TrickleDown callbacks on the way down from the root before the
        /// target.
        /// </summary>
        public void RegisterCallback<TEventType>(EventCallback<TEventType> callback, TrickleDown useTrickleDown = TrickleDown.NoTrickleDown)
            where TEventType : EventBase
        {
            callbacks.Add(evt =>
            {
                if (evt is TEventType typed)
                    callback(typed);
            });
        }

        /// <summary>
        /// The event goes to this element, then up through its parents. A disabled element, or
        /// one inside a disabled parent, gets nothing.
        /// </summary>
        public void SendEvent(EventBase evt)
        {
            if (!enabledInHierarchy)
                return;
            var path = new List<VisualElement>();
            for (var element = this; element != null; element = element.parent)
                path.Add(element);
            foreach (var element in path)
            {
                evt.currentTarget = element;
                element.HandleEvent(evt);
            }
        }

        protected virtual void HandleEvent(EventBase evt)
        {
            callbacks.ToList().ForEach(callback => callback(evt));
        }

        public T Q<T>(string name = null, string className = null) where T : VisualElement
        {
            return Query<T>(name, className).First();
        }

        public VisualElement Q(string name = null, string className = null) => Q<VisualElement>(name, className);

        public UQueryBuilder<T> Query<T>(string name = null, string className = null) where T : VisualElement
        {
            return new UQueryBuilder<T>(SelfAndDescendants().OfType<T>()
                .Where(e => (name == null || e.name == name) && (className == null || e.ClassListContains(className))));
        }

        private IEnumerable<VisualElement> SelfAndDescendants()
        {
            return children.SelectMany(c => c.SelfAndDescendants()).Prepend(this);
        }

        private class InlineStyle : IStyle
        {
            public DisplayStyle display { get; set; }
        }
    }

    public readonly struct UQueryBuilder<T> where T : VisualElement
    {
        private readonly IEnumerable<T> elements;

        public UQueryBuilder(IEnumerable<T> elements)
        {
            this.elements = elements;
        }

        public UQueryBuilder<T> Where(Func<T, bool> selectorPredicate) => new(elements.Where(selectorPredicate));

        public void ForEach(Action<T> funcCall) => elements.ToList().ForEach(funcCall);

        public T First() => elements.FirstOrDefault();
    }

    public class TextElement : VisualElement
    {
        public string text { get; set; }
    }

    public class Label : TextElement
    {
        public Label(string text = null)
        {
            this.text = text;
        }
    }

    public class Button : TextElement
    {
        private readonly Action clicked;

        public Button(Action clickEvent = null)
        {
            clicked = clickEvent;
        }

        /// <summary>
        /// A click on the button runs its action before the event bubbles on.
        /// </summary>
        protected override void HandleEvent(EventBase evt)
        {
            if (evt is ClickEvent && evt.currentTarget == this)
                clicked?.Invoke();
            base.HandleEvent(evt);
        }
    }

    public class UIDocument : Component
    {
        private VisualElement root;

        /// <summary>
        /// The tree is built once and kept, so an asset set after rootVisualElement is first read
        /// is never shown, unlike Unity, which rebuilds the tree when this changes.
        /// </summary>
        public VisualTreeAsset visualTreeAsset { get; set; }

        /// <summary>
        /// Built from the visual tree asset on first use.
        /// </summary>
        public VisualElement rootVisualElement => root ??= visualTreeAsset.CloneTree();
    }

    public class VisualTreeAsset : Object
    {
        private XElement document;

        /// <summary>
        /// Stand-in only: reads a .uxml file.
        /// </summary>
        public static VisualTreeAsset Load(string path) => new() { document = XElement.Load(path) };

        public VisualElement CloneTree() => Build(document);

        private static VisualElement Build(XElement source)
        {
            // Tags other than Label and Button become plain elements, and every attribute but
            // name, text and class is dropped, unlike Unity, which builds each control type and
            // applies its attributes.
            VisualElement element = source.Name.LocalName switch
            {
                "Label" => new Label(),
                "Button" => new Button(),
                _ => new VisualElement()
            };
            element.name = (string)source.Attribute("name");
            if (element is TextElement textElement)
                textElement.text = (string)source.Attribute("text");
            foreach (var className in ((string)source.Attribute("class") ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries))
                element.AddToClassList(className);
            foreach (var child in source.Elements().Where(e => e.Name.LocalName != "Style"))
                element.Add(Build(child));
            return element;
        }
    }
}
