/*
 * Stand-in for the Unity engine, not Unity itself: the screen, the orthographic camera, the 2D ray
 * test and the components that the game's scripts use. Nothing is drawn: renderers keep their
 * settings, the animator keeps its values, a sound is a line on the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public static class Screen {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Cursor {
        public static bool visible;
    }

    // An orthographic camera that looks along +z from its position; rect is its viewport, 0 to 1.
    public class Camera : Behaviour {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main => (Camera)FindObjectOfType(typeof(Camera));

        public int pixelHeight => (int)(rect.height * Screen.height);

        float UnitsPerPixel => 2 * orthographicSize / (rect.height * Screen.height);

        Vector2 Centre => new Vector2((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height);

        // The screen point's z is the distance from the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Centre.x) * UnitsPerPixel, eye.y + (position.y - Centre.y) * UnitsPerPixel, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 eye = transform.position;
            return new Vector3(Centre.x + (position.x - eye.x) / UnitsPerPixel, Centre.y + (position.y - eye.y) / UnitsPerPixel, position.z - eye.z);
        }

        public Ray ScreenPointToRay(Vector3 position) {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)));
        }
    }

    public struct RaycastHit2D {
        public Transform transform;
    }

    public static class Physics2D {
        // All layers but 2, "Ignore Raycast".
        public static int GetRayIntersectionNonAlloc(Ray ray, RaycastHit2D[] results) {
            return GetRayIntersectionNonAlloc(ray, results, Mathf.Infinity, ~(1 << 2));
        }

        // The enabled boxes on active objects that hold the ray's x and y, nearest z first and, at the
        // same z, the one made last first.
        public static int GetRayIntersectionNonAlloc(Ray ray, RaycastHit2D[] results, float distance, int layerMask) {
            List<BoxCollider2D> hits = Engine.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.components.OfType<BoxCollider2D>())
                .Where(c => c.enabled && c.transform.position.z >= ray.origin.z && c.transform.position.z - ray.origin.z <= distance
                    && c.bounds.Contains(new Vector3(ray.origin.x, ray.origin.y, c.transform.position.z)))
                .OrderBy(c => c.transform.position.z).ThenByDescending(c => c.id)
                .Take(results.Length).ToList();
            for(int i = 0; i < hits.Count; i++) {
                results[i] = new RaycastHit2D { transform = hits[i].transform };
            }
            return hits.Count;
        }
    }

    public static class LayerMask {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };

        // Any name but "Default" gets the next free layer from 8 up, and keeps it.
        public static int NameToLayer(string layerName) {
            if(!layers.TryGetValue(layerName, out int layer)) {
                layer = layers[layerName] = 7 + layers.Count;
            }
            return layer;
        }
    }

    public class BoxCollider2D : Behaviour {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        // No depth.
        public Bounds bounds => new Bounds(transform.position + offset, size);
    }

    public class SpriteRenderer : Behaviour {
        public int sortingOrder;
    }

    // Keeps the values; there is no state machine and nothing moves.
    public class Animator : Behaviour {
        // For the host to show: the bools and the triggers set so far.
        public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        public readonly HashSet<string> Triggers = new HashSet<string>();

        public bool GetBool(string name) {
            return Bools.TryGetValue(name, out bool value) && value;
        }

        public void SetBool(string name, bool value) {
            Bools[name] = value;
        }

        public void SetTrigger(string name) {
            Triggers.Add(name);
        }
    }

    // The speaker's stand-in: a line on the console.
    public class AudioSource : Behaviour {
        public void Play() {
            Console.WriteLine("sound: " + gameObject.name);
        }
    }

    public class Texture : Object {
    }

    // A blank placeholder with a name.
    public class Texture2D : Texture {
    }

    public class Canvas : Behaviour {
    }

    public class CanvasGroup : Component {
        public float alpha = 1;
    }

    // Draws nothing; keeps the last texture and where it went, for the host to show.
    public static class GUI {
        public static Texture DrawnTexture { get; private set; }
        public static Rect DrawnRect { get; private set; }

        public static void DrawTexture(Rect position, Texture image) {
            DrawnRect = position;
            DrawnTexture = image;
        }
    }

    public class Event {
        public static Event current => new Event();

        // The mouse in GUI coordinates, y from the top.
        public Vector2 mousePosition => new Vector2(Engine.mouse.x, Screen.height - Engine.mouse.y);
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogError(object message) {
            Console.WriteLine("error: " + message);
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
        public Color color = new Color { a = 1 };
    }

    public class CanvasScaler : Behaviour {
        public float scaleFactor = 1;
    }
}
