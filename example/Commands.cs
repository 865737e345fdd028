using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UIElements;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Typed commands, one a line: keys and clicks go to the game, frames run, and look prints what
    /// the screen shows.
    /// </summary>
    public class Commands
    {
        private const string Usage = "Commands: press KEY | hold KEY SECONDS | wait SECONDS | click TARGET [N] | dblclick TARGET [N] | look | quit";

        private readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        public void Run(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var rest = string.Join(' ', words.Skip(1));
            switch (words.FirstOrDefault())
            {
                case "press" when words.Length == 2 && Enum.TryParse<KeyCode>(words[1], true, out var key):
                    Hold(key, Engine.FrameLength);
                    break;
                case "hold" when words.Length == 3 && Enum.TryParse<KeyCode>(words[1], true, out var key) && TrySeconds(words[2], out var seconds):
                    Hold(key, seconds);
                    break;
                case "wait" when words.Length == 2 && TrySeconds(words[1], out var seconds):
                    Wait(seconds);
                    break;
                case "click" when rest.Length > 0:
                    Click(rest, 1);
                    break;
                case "dblclick" when rest.Length > 0:
                    Click(rest, 2);
                    break;
                case "look":
                    Look();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    output.WriteLine(Usage);
                    break;
            }
        }

        private static bool TrySeconds(string word, out float seconds)
        {
            return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;
        }

        private static void Hold(KeyCode key, float seconds)
        {
            Input.SetKey(key, true);
            Wait(seconds);
            Input.SetKey(key, false);
        }

        private static void Wait(float seconds)
        {
            var frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameLength));
            for (var i = 0; i < frames && !Application.quitRequested; i++)
                Engine.RunFrame();
        }

        /// <summary>
        /// The N-th element of a shown UI document whose name or text is the target gets the click;
        /// else the uGUI button on the active object of that name. One frame runs after it.
        /// </summary>
        private void Click(string target, int clickCount)
        {
            var words = target.Split(' ');
            var matches = ShownElements().Where(e => Named(e, target)).ToList();
            var index = 1;
            if (matches.Count == 0 && words.Length > 1 && int.TryParse(words[^1], out var n))
            {
                var name = string.Join(' ', words[..^1]);
                matches = ShownElements().Where(e => Named(e, name)).ToList();
                index = n;
            }
            if (index >= 1 && index <= matches.Count)
                matches[index - 1].SendEvent(new ClickEvent { clickCount = clickCount });
            else if (GameObject.Find(target)?.GetComponent<Button>() is { } button)
                button.onClick.Invoke();
            else
                output.WriteLine("Nothing to click: " + target);
            Wait(Engine.FrameLength);
        }

        private static bool Named(VisualElement element, string name)
        {
            return element.name == name || (element as TextElement)?.text == name;
        }

        private static IEnumerable<VisualElement> ShownElements()
        {
            return ShownDocuments().SelectMany(root => Tree(root, 0)).Select(e => e.element);
        }

        private static IEnumerable<VisualElement> ShownDocuments()
        {
            return Object.FindObjectsOfType<UIDocument>().Select(d => d.rootVisualElement).Where(r => r.style.display != DisplayStyle.None);
        }

        private static IEnumerable<(VisualElement element, int depth)> Tree(VisualElement element, int depth)
        {
            return element.Children().SelectMany(c => Tree(c, depth + 1)).Prepend((element, depth));
        }

        private void Look()
        {
            output.WriteLine("Objects:");
            foreach (var transform in Object.FindObjectsOfType<Transform>())
            {
                var image = transform.GetComponent<Image>();
                output.WriteLine($"  {transform.name} {transform.position}" + (image == null ? "" : $" color {image.color}"));
            }
            output.WriteLine("Texts:");
            foreach (var text in Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => !string.IsNullOrEmpty(t.text)))
                output.WriteLine($"  {text.name}: {text.text}");
            foreach (var root in ShownDocuments())
            {
                output.WriteLine("UI:");
                foreach (var (element, depth) in Tree(root, 0).Skip(1))
                {
                    var text = (element as TextElement)?.text;
                    var classes = string.Concat(element.GetClasses().Select(c => " ." + c));
                    output.WriteLine(new string(' ', depth * 2) + (element.name ?? element.GetType().Name)
                        + (text == null ? "" : $" \"{text}\"") + classes + (element.enabledSelf ? "" : " (disabled)"));
                }
            }
        }
    }
}
