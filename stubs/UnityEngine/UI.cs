// Stand-in for the Unity engine's packages, not Unity's code: UI toggles and their groups, events,
// scene loading through the host's scene builders, and TextMesh Pro labels as plain state.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) => calls += call;

        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Toggle : Component
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        ToggleGroup toggleGroup;
        bool on;

        public ToggleGroup group
        {
            get => toggleGroup;
            set
            {
                toggleGroup?.toggles.Remove(this);
                toggleGroup = value;
                value?.toggles.Add(this);
            }
        }

        /// <summary>Switching one on switches the rest of its group off; a change calls onValueChanged.</summary>
        public bool isOn
        {
            get => on;
            // This group has no allowSwitchOff setting, so switching a member off always takes
            // effect, even when that leaves none on. Unity's default group turns an active grouped
            // toggle back on in that case.
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (value)
                {
                    group?.toggles.Where(t => t != this).ToList().ForEach(t => t.isOn = false);
                }
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : Component
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public bool AnyTogglesOn() => toggles.Any(t => t.isOn);

        public IEnumerable<Toggle> ActiveToggles() => toggles.Where(t => t.isOn);

        public void SetAllTogglesOff() => toggles.ToList().ForEach(t => t.isOn = false);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Player.sceneName };

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Player.pendingScene = sceneName;
    }
}

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft,
        Center,
    }

    public class TMP_Text : Component
    {
        public string text;
        public float fontSize = 36;
        public Color color = new Color(1, 1, 1, 1);
        public TextAlignmentOptions alignment;
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
