/*
 * Each test starts clean, as the player does: a fresh engine, then Init and 3 s until the main menu
 * is up. Commands go through the player; what it prints is kept for the test.
 */
using System;
using System.IO;
using Hopscotch.Common;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class PlayerTest : IDisposable
    {
        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _output = new StringWriter();

        protected PlayerTest()
        {
            Console.SetOut(_output);
            Engine.Reset();
            ManagerFactory.Refresh();
            Player.Program.Start();
        }

        public void Dispose()
        {
            Console.SetOut(_console);
        }

        protected string Output => _output.ToString();

        /// <summary>Runs the commands and gives what they printed.</summary>
        protected string Run(params string[] commands)
        {
            return Played(() =>
            {
                foreach (var command in commands)
                {
                    Player.Program.Run(command);
                }
            });
        }

        /// <summary>Gives what the action printed.</summary>
        protected string Played(Action play)
        {
            var from = _output.GetStringBuilder().Length;
            play();
            return _output.ToString().Substring(from);
        }

        protected int DeveloperModeEventsRaisedBy(string command)
        {
            var raised = 0;
            GameManager.OnDeveloperMode count = () => raised++;
            GameManager.onDeveloperModeEvent += count;
            Run(command);
            GameManager.onDeveloperModeEvent -= count;
            return raised;
        }

        protected static bool Shown(string name)
        {
            return GameObject.Find(name) != null;
        }

        protected static T Get<T>(string name)
        {
            return GameObject.Find(name).GetComponent<T>();
        }
    }
}
