/*
 * Gives each test a freshly reset engine at the main menu and helpers that drive and inspect the
 * running game. Game objects are found by name on every access, so the helpers always see the
 * current scene. Tests run one at a time because they share that global engine state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using Runtime.Calvivik.HeroesFacade.Character;
using Runtime.Calvivik.HeroesFacade.Character.Player;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts each test on a fresh engine at the main menu, as the start does, and drives the game
    /// with the start's typed commands.
    /// </summary>
    public abstract class SceneTest
    {
        /// <summary>
        /// Command output goes to TextWriter.Null, so typed commands print nothing during tests.
        /// </summary>
        private readonly Commands commands = new(TextWriter.Null);

        /// <summary>
        /// xUnit builds a new instance for each test, so this reset runs before every test.
        /// </summary>
        protected SceneTest()
        {
            Engine.Reset();
            Scenes.Start();
        }

        protected static PlayerData Data => GameObject.Find("PlayerObject").GetComponent<Player>().GetData();
        protected static VisualElement UI => GameObject.Find("ComputerUI").GetComponent<UIDocument>().rootVisualElement;

        /// <summary>
        /// Lines run in order through the shared Commands instance, so later lines act on the state
        /// left by earlier ones.
        /// </summary>
        protected void Run(params string[] lines)
        {
            foreach (var line in lines)
                commands.Run(line);
        }

        protected static void EnterOffice() => Scenes.Load(Scenes.Office);

        protected void OpenComputer()
        {
            EnterOffice();
            // From the office start, the player moves forward for 0.8 and then presses E to reach
            // the computer.
            Run("hold W 0.8", "press E");
        }

        /// <summary>
        /// Counts the direct children of the named UI element, which gives the number of rows shown
        /// in a list.
        /// </summary>
        protected static int Rows(string list) => UI.Q(list).Children().Count();

        protected static List<string> Listen()
        {
            var recorder = new Recorder();
            GameObject.Find("PlayerObject").GetComponent<PlayerControllerScript>().Attach(recorder);
            // The returned list is live and fills as the player controller notifies the recorder
            // after this call.
            return recorder.Heard;
        }

        private sealed class Recorder : IPlayerObserver
        {
            public readonly List<string> Heard = new();

            public void OnPlayerEntersArea(string areaName) => Heard.Add(areaName);
            public void OnPlayerInteractsWithObject(string objectName) => Heard.Add(objectName);
            public void OnPlayerChoseTask(string taskName) => Heard.Add(taskName);
            public void OnCustomNotification(string notification) => Heard.Add(notification);
        }
    }
}
