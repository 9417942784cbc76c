/*
 * The host: starts the player on the Init scene, then reads commands from standard input, one a
 * line, the way a person's taps and the Flutter app's messages would reach the game.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Hopscotch.Common;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    internal static class Program
    {
        private static void Main()
        {
            Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!Run(line))
                    {
                        break;
                    }
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }

        /// <summary>Adds the scenes, loads Init and runs 3 s, after which the main menu is up.</summary>
        internal static void Start()
        {
            Scenes.Add();
            SceneManager.LoadScene(GlobalConstants.INIT);
            Wait(3f);
        }

        /// <summary>Runs one command; false once the program should end.</summary>
        internal static bool Run(string command)
        {
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    Wait(Number(words[1]));
                    break;
                case "tap":
                    Tap(Find(words[1]));
                    break;
                case "slide":
                    Find(words[1]).GetComponent<Slider>().value = Number(words[2]);
                    Engine.Tick();
                    break;
                case "drag":
                    Drag(Find(words[1]), Find(words[2]));
                    break;
                case "back":
                    Engine.PressKey(KeyCode.Escape);
                    Engine.Tick();
                    break;
                case "post":
                    object value = words.Length < 4 ? null : int.TryParse(words[3], out var number) ? number : words[3];
                    Find(words[1]).SendMessage(words[2], value);
                    break;
                case "safearea":
                    Screen.safeArea = new Rect(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
                    Engine.Tick();
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine($"unknown command: {command}");
                    break;
            }
            return !Engine.QuitRequested;
        }

        private static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        private static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60f); i++)
            {
                Engine.Tick();
            }
        }

        private static GameObject Find(string name)
        {
            return GameObject.Find(name) ?? throw new ArgumentException($"no active object {name}");
        }

        private static void Tap(GameObject target)
        {
            var button = target.GetComponent<Button>();
            var toggle = target.GetComponent<Toggle>();
            if (button != null)
            {
                button.onClick.Invoke();
            }
            else if (toggle != null)
            {
                toggle.isOn = !toggle.isOn;
            }
            else
            {
                foreach (var handler in target.GetComponents<IPointerDownHandler>())
                {
                    handler.OnPointerDown(new PointerEventData());
                }
            }
            Engine.Tick();
        }

        private static void Drag(GameObject item, GameObject target)
        {
            var eventData = new PointerEventData { pointerDrag = item };
            foreach (var handler in item.GetComponents<IDragHandler>())
            {
                handler.OnDrag(eventData);
            }
            Input.mousePosition = target.transform.position;
            Engine.Tick();
            foreach (var handler in target.GetComponents<IDropHandler>())
            {
                handler.OnDrop(eventData);
            }
            foreach (var handler in item.GetComponents<IEndDragHandler>())
            {
                handler.OnEndDrag(eventData);
            }
            Engine.Tick();
        }

        private static void Show()
        {
            Console.WriteLine($"scene {SceneManager.GetActiveScene().name}");
            Console.WriteLine($"panel {(PanelManager.currentPanel == null ? "none" : PanelManager.currentPanel.name)}");
            foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            {
                Show(root, 0);
            }
        }

        private static void Show(Transform transform, int depth)
        {
            if (!transform.gameObject.activeInHierarchy)
            {
                return;
            }
            var line = new StringBuilder(new string(' ', depth * 2)).Append(transform.name);
            var text = transform.GetComponent<TextMeshProUGUI>()?.text ?? transform.GetComponent<TMP_InputField>()?.text;
            var image = transform.GetComponent<Image>();
            var slider = transform.GetComponent<Slider>();
            var toggle = transform.GetComponent<Toggle>();
            if (!string.IsNullOrEmpty(text))
            {
                line.Append($" \"{text}\"");
            }
            if (image?.sprite != null)
            {
                line.Append($" sprite {image.sprite.name}");
            }
            if (image != null && image.color.a < 1f)
            {
                line.Append($" alpha {image.color.a:0.##}");
            }
            if (slider != null)
            {
                line.Append($" value {slider.value:0.##}");
            }
            if (toggle != null)
            {
                line.Append(toggle.isOn ? " on" : " off");
            }
            if (!transform.position.Equals(Vector3.zero))
            {
                line.Append($" at {transform.position}");
            }
            Console.WriteLine(line);
            for (int i = 0; i < transform.childCount; i++)
            {
                Show(transform.GetChild(i), depth + 1);
            }
        }
    }
}
