// Stand-in for the Unity engine: the built-in components, UI, video and scenes that src/ uses.
// Art, sound and video are blank placeholders with a name and a length. It is not Unity and holds
// no code of it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Sprite : Object { }

    public class Renderer : Component {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer { }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component {
        public string text;
    }

    public class Collider : Component { }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
    }

    /// <summary>Keeps the parameters that were set; a trigger reads back as a set bool.</summary>
    public class Animator : Component {
        Dictionary<string, bool> parameters;

        public void SetBool(string name, bool value) {
            // Made on first use, so that copies of a prefab never share it.
            (parameters ??= new Dictionary<string, bool>())[name] = value;
        }

        public void SetTrigger(string name) {
            SetBool(name, true);
        }

        /// <summary>The host's too: reads a parameter back.</summary>
        public bool GetBool(string name) => parameters != null && parameters.GetValueOrDefault(name);
    }

    public class AudioClip : Object {
        /// <summary>The host's: the placeholder's length in seconds.</summary>
        public float length;
    }

    public class AudioSource : Component {
        double end;

        public bool isPlaying => Time.now < end;

        public void PlayOneShot(AudioClip clip) {
            Engine.clipsStarted.Add(clip.name);
            end = Math.Max(end, Time.now + clip.length);
        }

        public void Stop() {
            end = 0;
        }
    }
}

namespace UnityEngine.UI {
    public class Image : Component {
        public Sprite sprite;
    }

    public class Text : Component {
        public string text;
    }

    /// <summary>Keeps value between 0 and maxValue; a new maxValue clamps value again.</summary>
    public class Slider : Component {
        float current, max = 1;

        public float value {
            get => current;
            set => current = Math.Clamp(value, 0, max);
        }

        public float maxValue {
            get => max;
            set {
                max = value;
                this.value = current;
            }
        }
    }
}

namespace UnityEngine.Video {
    public class VideoClip : Object {
        /// <summary>The host's: the placeholder's length in seconds.</summary>
        public float length;
    }

    /// <summary>Prepared only once asked to, with a clip set; plays for the clip's length.</summary>
    public class VideoPlayer : Component {
        public VideoClip clip;
        double end;
        bool prepared;

        public bool isPrepared => prepared && clip != null;
        public bool isPlaying => Time.now < end;

        public void Prepare() {
            prepared = true;
        }

        public void Play() {
            Engine.clipsStarted.Add(clip.name);
            end = Time.now + clip.length;
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex;
    }

    public static class SceneManager {
        /// <summary>The host's: how each build index is built.</summary>
        public static Action[] sceneBuilders;
        internal static int next = -1, active = -1;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) {
            next = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}
