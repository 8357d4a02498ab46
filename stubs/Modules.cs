// Stand-in for the Unity modules that the scripts use: UnityEngine.UI (Text, Image, Button,
// ScrollRect; nothing is drawn), UnityEngine.AI (NavMeshAgent, with no navigation mesh),
// UnityEngine.Analytics (events written out and kept, not sent), UnityEngine.Advertisements (an ad
// service with no ads) and UnityEngine.SceneManagement (only the namespace is used).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition, verticalNormalizedPosition;
        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
        }
    }
}

namespace UnityEngine.AI
{
    // While enabled, each frame moves it straight toward its destination at its speed.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null) return;
            Vector3 way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        // For the host: every event sent, in order.
        public static readonly List<(string name, IDictionary<string, object> data)> sent = new List<(string, IDictionary<string, object>)>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("analytics " + customEventName + ": " + string.Join(", ", eventData.Select(kv => kv.Key + " = " + kv.Value)));
            sent.Add((customEventName, eventData));
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // No ad is ready unless the host sets how the next view ends.
        public static ShowResult? readyAd;

        public static bool IsReady() => readyAd != null;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (readyAd != null) showOptions.resultCallback(readyAd.Value);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
