using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary> The typed commands: a person's taps, stick and drags, waiting, and what the screen shows. </summary>
    public static class Commands
    {
        public struct Panel
        {
            public string clip;
            public bool hides;
        }

        /// <summary> Panels that an animator slides in or out, so show knows whether they are on screen. </summary>
        public static readonly Dictionary<Animator, Panel> slides = new Dictionary<Animator, Panel>();
        /// <summary> The scene's UI root. </summary>
        public static Transform canvas;
        /// <summary> The scene's music. </summary>
        public static AudioSource music;
        /// <summary> What a person sees outside the UI, given by the scene. </summary>
        public static Func<IEnumerable<string>> world;

        public const string help = "commands: click NAME, down NAME, up NAME, slide NAME VALUE, stick H V, drag DX DY, wait SECONDS, show, quit";

        /// <summary> Runs one typed line; false once it is quit. </summary>
        public static bool Run(string line)
        {
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
            {
                return true;
            }
            try
            {
                switch (w[0])
                {
                    case "click":
                    case "down":
                    case "up":
                        Press(w[0], w[1]);
                        break;
                    case "slide":
                        Slide(w[1], Number(w[2]));
                        break;
                    case "stick":
                        Stick(Number(w[1]), Number(w[2]));
                        break;
                    case "drag":
                        Drag(Number(w[1]), Number(w[2]));
                        break;
                    case "wait":
                        Wait(Number(w[1]));
                        break;
                    case "show":
                        Console.Write(Show());
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine(help);
                        break;
                }
            }
            catch (IndexOutOfRangeException)
            {
                Console.WriteLine(help);
            }
            catch (FormatException)
            {
                Console.WriteLine(help);
            }
            return true;
        }

        private static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Engine.frameTime); i++)
            {
                Engine.Frame();
            }
        }

        public static void Stick(float h, float v)
        {
            Input.SetAxis("Horizontal", h);
            Input.SetAxis("Vertical", v);
        }

        /// <summary> Drags the slider of that name on screen to a value. </summary>
        public static void Slide(string name, float value)
        {
            foreach (Slider slider in canvas.GetComponentsInChildren<Slider>())
            {
                if (slider.name == name && Visible(slider.transform))
                {
                    slider.value = value;
                    Engine.Frame();
                    return;
                }
            }
            Console.WriteLine("no slider " + name + " on screen");
        }

        /// <summary> A one-finger drag: a touch begins, moves ten pixels a frame, then ends. </summary>
        public static void Drag(float dx, float dy)
        {
            Vector3 start = new Vector3(540, 960, 0);
            int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 10f));
            for (int i = 0; i <= steps + 1; i++)
            {
                TouchPhase phase = i == 0 ? TouchPhase.Began : i <= steps ? TouchPhase.Moved : TouchPhase.Ended;
                Input.mousePosition = start + new Vector3(dx, dy, 0) * (Math.Min(i, steps) / (float)steps);
                Input.touches = new[] { new Touch { fingerId = 0, phase = phase } };
                Engine.Frame();
            }
            Input.touches = new Touch[0];
        }

        /// <summary> click taps (down, up, then the click), down and up press and release; a frame passes after each. </summary>
        public static void Press(string how, string name)
        {
            Button button = Find(name);
            if (button == null)
            {
                Console.WriteLine("no button " + name + " on screen");
                return;
            }
            PointerEventData data = new PointerEventData(EventSystem.current);
            if (how != "up")
            {
                foreach (IPointerDownHandler h in button.GetComponentsInChildren<IPointerDownHandler>())
                {
                    h.OnPointerDown(data);
                }
            }
            if (how != "down")
            {
                foreach (IPointerUpHandler h in button.GetComponentsInChildren<IPointerUpHandler>())
                {
                    h.OnPointerUp(data);
                }
            }
            if (how == "click" && button.enabled)
            {
                button.onClick.Invoke();
            }
            Engine.Frame();
        }

        /// <summary>
        /// The button on screen with that name, or showing a sprite of that name; the topmost
        /// one, or with NAME#N the N-th from the top of the screen's list.
        /// </summary>
        public static Button Find(string name)
        {
            string[] parts = name.Split('#');
            List<Button> found = new List<Button>();
            foreach (Button b in canvas.GetComponentsInChildren<Button>())
            {
                if (Visible(b.transform) && (b.name == parts[0] || Array.Exists(b.GetComponentsInChildren<Image>(), i => i.sprite != null && i.sprite.name == parts[0])))
                {
                    found.Add(b);
                }
            }
            int n = parts.Length > 1 ? int.Parse(parts[1]) : found.Count;
            return n >= 1 && n <= found.Count ? found[n - 1] : null;
        }

        public static bool Visible(Transform t)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return false;
            }
            for (; t != null; t = t.parent)
            {
                Animator a = t.GetComponent<Animator>();
                if (a != null && slides.TryGetValue(a, out Panel s))
                {
                    AnimatorStateInfo info = a.GetCurrentAnimatorStateInfo(0);
                    if ((info.IsName(s.clip) && info.normalizedTime >= 0.5f) == s.hides)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary> What a person would see: the panels on screen with their buttons, texts, bars and pictures, then the world. </summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Transform panel in canvas.GetComponentsInChildren<Transform>())
            {
                if (panel.parent == canvas && Visible(panel))
                {
                    sb.AppendLine(panel.name);
                    for (int i = 0; i < panel.childCount; i++)
                    {
                        Describe(panel.GetChild(i), 1, sb);
                    }
                }
            }
            if (world != null)
            {
                foreach (string line in world())
                {
                    sb.AppendLine(line);
                }
            }
            if (music.state != "")
            {
                sb.AppendLine("Music: " + music.state);
            }
            return sb.ToString();
        }

        private static void Describe(Transform t, int depth, StringBuilder sb)
        {
            if (!Visible(t))
            {
                return;
            }
            string line = Describe(t.gameObject);
            if (line != null)
            {
                sb.Append(' ', depth * 2).AppendLine(line);
                depth++;
            }
            for (int i = 0; i < t.childCount; i++)
            {
                Describe(t.GetChild(i), depth, sb);
            }
        }

        private static string Describe(GameObject go)
        {
            Image image = go.GetComponent<Image>();
            string sprite = image != null && image.sprite != null && image.sprite.name != go.name ? ": " + image.sprite.name : "";
            if (go.GetComponent<Button>() != null)
            {
                return "[" + go.name + sprite + "]";
            }
            if (go.GetComponent<Toggle>() != null)
            {
                return go.name + (go.GetComponent<Toggle>().isOn ? " [x]" : " [ ]");
            }
            if (go.GetComponent<Slider>() != null)
            {
                return go.name + " = " + go.GetComponent<Slider>().value.ToString("0.00", CultureInfo.InvariantCulture);
            }
            if (go.GetComponent<Text>() != null)
            {
                return go.name + ": " + go.GetComponent<Text>().text.Replace("\n", " / ");
            }
            if (go.GetComponent<TMP_Text>() != null)
            {
                return go.name + ": " + Regex.Replace(go.GetComponent<TMP_Text>().text, "<[^>]*>", "");
            }
            if (image != null && go.name.EndsWith("Bar"))
            {
                return go.name + " " + Math.Round(image.fillAmount * 100) + "%";
            }
            return image != null && image.sprite != null ? go.name + sprite : null;
        }
    }
}
