// Stand-in for Unity's UI (UnityEngine.UI, .Events, .EventSystems, .iOS), for TextMesh Pro (TMPro),
// for the Post Processing package (UnityEngine.Rendering.PostProcessing), and for the outside image
// effects the scripts name (PSXShaderKit.PSXPostProcessEffect, ScanlinesEffect, BrightContrastEffect):
// plain components that keep what is set.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour { public int sortingOrder; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> oyentes = new List<UnityAction>();
        public void AddListener(UnityAction a) => oyentes.Add(a);
        public void Invoke() { foreach (UnityAction a in oyentes.ToList()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> oyentes = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) => oyentes.Add(a);
        public void Invoke(T0 valor) { foreach (UnityAction<T0> a in oyentes.ToList()) a(valor); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        Material propio;
        /// <summary>
        /// With no material set, each graphic here makes and keeps its own new Material, whereas
        /// Unity returns the shared default UI material.
        /// </summary>
        public Material material { get => propio ??= new Material(); set => propio = value; }
    }

    public class Image : Graphic { public Sprite sprite; }
    public class RawImage : Graphic { public Texture texture; }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }

    /// <summary>The value stays between minValue and maxValue; a change raises onValueChanged.</summary>
    public class Slider : Selectable
    {
        /// <summary>
        /// Changing minValue or maxValue here leaves value as it was; Unity's Slider clamps the
        /// value again.
        /// </summary>
        public float minValue = 0f, maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float valor;

        public float value
        {
            get => valor;
            set
            {
                float nuevo = Mathf.Clamp(value, minValue, maxValue);
                if (nuevo == valor) return;
                valor = nuevo;
                onValueChanged.Invoke(valor);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour { }
}

namespace UnityEngine.iOS
{
    public static class Device { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic { public string text = ""; }
    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }

    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        /// <summary>
        /// A plain field here: setting it raises no event, unlike TMP_Dropdown, which invokes
        /// onValueChanged on a change.
        /// </summary>
        public int value;
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessLayer : MonoBehaviour { }
    public class PostProcessVolume : MonoBehaviour { public PostProcessProfile profile; }
    public class PostProcessEffectSettings { }
    public class FloatParameter { public float value; }
    public class Vignette : PostProcessEffectSettings { public FloatParameter intensity = new FloatParameter(); }

    public class PostProcessProfile : Object
    {
        public readonly List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public bool TryGetSettings<T>(out T salida) where T : PostProcessEffectSettings
        {
            salida = settings.OfType<T>().FirstOrDefault();
            return salida != null;
        }
    }
}

namespace PSXShaderKit
{
    public class PSXPostProcessEffect : UnityEngine.MonoBehaviour { }
}

public class ScanlinesEffect : UnityEngine.MonoBehaviour { }
public class BrightContrastEffect : UnityEngine.MonoBehaviour { }
