// Stand-in for Unity's UI (Slider, Image, Button), TextMeshPro, SceneManager and the pathfinding package's Seeker:
// neither the engine nor those packages can be had here.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke()
            {
                foreach (Action call in calls.ToArray()) Host.Guard(call);
            }
        }
    }

    public class Slider : MonoBehaviour
    {
        float min, max = 1, current;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float normalizedValue => max == min ? 0 : (current - min) / (max - min);

        // Kept between minValue and maxValue; a change is told to onValueChanged.
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, min, max);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        public class SliderEvent
        {
            readonly List<Action<float>> calls = new List<Action<float>>();
            public void AddListener(Action<float> call) => calls.Add(call);
            public void Invoke(float v)
            {
                foreach (Action<float> call in calls.ToArray()) Host.Guard(() => call(v));
            }
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public float fontSize = 36;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    // Loads happen at the end of the frame; the host lays the new scene out.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.RequestLoad(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Host.SceneName, buildIndex = Host.Scene };
    }
}

namespace Pathfinding
{
    using UnityEngine;

    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public bool error;
        public List<Vector3> vectorPath = new List<Vector3>();
    }

    // There is no graph of the floor: a path runs straight from start to end, computed at once.
    public class Seeker : MonoBehaviour
    {
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            var p = new Path();
            p.vectorPath.Add(start);
            p.vectorPath.Add(end);
            callback(p);
            return p;
        }

        // Paths are computed at once, so no request is ever pending.
        public bool IsDone() => true;
    }
}
