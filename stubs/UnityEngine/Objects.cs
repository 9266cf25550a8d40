// Stand-in for the Unity engine: game objects and their components, with no physics engine,
// drawing or speaker behind the bodies, renderers and sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    // Copies the object with its children and components under parent, keeping its local place.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        // The copy keeps the original's name here, whereas Unity's Instantiate appends "(Clone)"
        // to it.
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localRotation = original.transform.localRotation;
        copy.transform.Attach(parent);
        original.components.Skip(1).ToList().ForEach(component => copy.Add(component.Clone()));
        original.transform.children.ToList().ForEach(child => Instantiate(child.gameObject, copy.transform));
        copy.SetActive(original.activeSelf);
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public string tag;
    public bool activeSelf { get; private set; } = true;

    // The new object joins the current scene.
    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        Add(new Transform());
        components.ToList().ForEach(type => Add((Component)Activator.CreateInstance(type)));
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

    public void SetActive(bool value)
    {
        activeSelf = value;
        Engine.coroutines.RemoveAll(routine => !routine.owner.gameObject.activeInHierarchy);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    /// <summary>
    /// Names are matched whole here; Unity also reads a name containing "/" as a path through the
    /// hierarchy.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal virtual Component Clone() => (Component)MemberwiseClone();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

// World position and rotation go through every parent; there is no scale.
public class Transform : Component
{
    internal readonly List<Transform> children = new();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Transform parent { get; private set; }

    public void SetParent(Transform value)
    {
        var (worldPosition, worldRotation) = (position, rotation);
        Attach(value);
        (position, rotation) = (worldPosition, worldRotation);
    }

    internal void Attach(Transform value)
    {
        parent?.children.Remove(this);
        parent = value;
        value?.children.Add(this);
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.TransformPoint(localPosition);
        set => localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : parent.rotation.inverse * value;
    }

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// Only direct children are searched here, while Unity's Transform.Find also follows a path
    /// like "RobotModel/Body".
    /// </summary>
    public Transform Find(string name) => children.FirstOrDefault(child => child.gameObject.name == name);
    public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
    public void Translate(Vector3 translation) => position += rotation * translation;

    public void LookAt(Transform target)
    {
        if (target.position != position)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        var turn = Quaternion.AngleAxis(angle, axis);
        position = point + turn * (position - point);
        rotation = turn * rotation;
    }
}

public class Rigidbody : Component
{
    Vector3 force;
    public Vector3 velocity;
    public float mass = 1;
    public float drag;

    public void AddForce(Vector3 force) => this.force += force;

    internal void Step()
    {
        velocity = (velocity + force / mass * Time.deltaTime) * Math.Max(0, 1 - drag * Time.deltaTime);
        force = Vector3.zero;
        transform.position += velocity * Time.deltaTime;
    }
}

public class Collision
{
    public GameObject gameObject { get; }

    internal Collision(GameObject other) => gameObject = other;
}

public class Material
{
    public Color color = Color.white;
}

public class Renderer : Component
{
    public bool enabled = true;
    public Material material = new Material();

    internal override Component Clone()
    {
        var copy = (Renderer)base.Clone();
        copy.material = new Material { color = material.color };
        return copy;
    }
}

public class SpriteRenderer : Renderer
{
    public Color color = Color.white;
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool isPlaying;

    // Writes a line in place of the speaker.
    public void Play()
    {
        // isPlaying stays true from here on, whereas in Unity it is read-only and turns false when
        // the clip ends.
        isPlaying = true;
        Console.WriteLine(gameObject.name + " plays " + clip?.name);
    }
}
