// Plain stand-in for the Unity engine API used by src/: the engine's inside (objects, life cycle, coroutines, clones, frames, scenes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // [Serializable]/[NonSerialized] decide what a clone copies, as in Unity

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>(); // creation order
		internal static readonly List<Component> components = new List<Component>(); // creation order
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static string sceneName = "", pendingScene, asyncScene;
		internal static AsyncOperation asyncOp;
		internal static int asyncFrames, frame;
		internal static bool building;
		internal static double time, realTime;

		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Reset()
		{
			foreach (var go in objects) Kill(go);
			objects.Clear();
			components.Clear();
			routines.Clear();
			toDestroy.Clear();
			builders.Clear();
			sceneName = "";
			pendingScene = asyncScene = null;
			asyncOp = null;
			asyncFrames = frame = 0;
			building = false;
			time = realTime = 0;
		}

		internal static void LogException(Exception e) => Console.Error.WriteLine(e);

		// A parameterless instance method declared on t or a base class below MonoBehaviour, private too.
		internal static MethodInfo Method(Type t, string name)
		{
			if (!methods.TryGetValue((t, name), out var m))
			{
				for (var k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
					m = k.GetMethod(name, Declared, null, Type.EmptyTypes, null);
				methods[(t, name)] = m;
			}
			return m;
		}

		internal static bool Send(Component c, string name)
		{
			var m = Method(c.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null); }
			catch (Exception e) { LogException(e); }
			return true;
		}

		internal static void Attach(Component c, GameObject go)
		{
			c.m_GameObject = go;
			go.components.Add(c);
			components.Add(c);
		}

		// ---- life cycle ----

		internal static void Wake(Component c)
		{
			if (building || c.live || c.destroyed) return;
			c.live = true;
			c.OnLive();
			if (!(c is MonoBehaviour mb)) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnabled && mb.live)
			{
				mb.onEnabled = true;
				Send(mb, "OnEnable");
			}
		}

		// go has just become active in the hierarchy.
		internal static void Activate(GameObject go)
		{
			if (building || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray()) Wake(c);
			foreach (var t in go.transform.children.ToArray()) Activate(t.gameObject);
		}

		// go (and its active children) has just left the active hierarchy.
		internal static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray()) Sleep(c);
			foreach (var t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf) Deactivate(t.gameObject);
		}

		static void Sleep(Component c)
		{
			c.live = false;
			if (!(c is MonoBehaviour mb)) return;
			StopRoutines(mb);
			if (mb.onEnabled)
			{
				mb.onEnabled = false;
				Send(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.live) return;
			if (mb.enabled && !mb.onEnabled) { mb.onEnabled = true; Send(mb, "OnEnable"); }
			else if (!mb.enabled && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
		}

		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.live && mb.enabled && mb.gameObject.activeInHierarchy;

		static void Pass(string message)
		{
			for (int i = 0; i < components.Count; i++)
				if (components[i] is MonoBehaviour mb && mb.started && Runs(mb)) Send(mb, message);
		}

		// ---- frames ----

		internal static void Frame(float step)
		{
			// This frame loop runs no FixedUpdate and no physics step, unlike Unity, which calls
			// FixedUpdate on its own fixed timestep between frames.
			frame++;
			Time.unscaledDeltaTime = step;
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			realTime += step;

			for (int i = 0; i < components.Count; i++)
				if (components[i] is MonoBehaviour mb && !mb.started && Runs(mb))
				{
					mb.started = true;
					Send(mb, "Start");
				}
			Pass("Update");
			RunRoutines();
			for (int i = 0; i < components.Count; i++)
				if (components[i] is Behaviour b && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) b.Advance();
			Pass("LateUpdate");
			EndOfFrame();
			Input.EndFrame();
		}

		static void EndOfFrame()
		{
			for (int i = 0; i < toDestroy.Count; i++) DestroyNow(toDestroy[i]);
			toDestroy.Clear();
			if (asyncOp != null)
			{
				if (--asyncFrames > 0) asyncOp.progress = 0.3f * (3 - asyncFrames);
				else
				{
					asyncOp.progress = 1;
					asyncOp.isDone = true;
					asyncOp = null;
					LoadNow(asyncScene);
				}
			}
			if (pendingScene != null)
			{
				var s = pendingScene;
				pendingScene = null;
				LoadNow(s);
			}
			Compact();
		}

		internal static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			routines.RemoveAll(r => r.done);
		}

		static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				go.transform.SetParentRaw(null);
				Kill(go);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				if (c.live) Sleep(c);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			foreach (var t in go.transform.children) Kill(t.gameObject);
		}

		// ---- scenes ----

		// Replaces the scene: unkept roots go, the builder makes the new objects, which then get
		// Awake/OnEnable in creation order.
		internal static void LoadNow(string name)
		{
			if (!builders.TryGetValue(name, out var build))
			{
				Console.Error.WriteLine("scene not built: " + name);
				return;
			}
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			sceneName = name;
			building = true;
			try { build(); }
			catch (Exception e) { LogException(e); }
			finally { building = false; }
			for (int i = 0; i < components.Count; i++)
				if (!components[i].destroyed && components[i].gameObject.activeInHierarchy) Wake(components[i]);
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				while (c.stack.Count > 0)
				{
					var e = c.stack.Peek();
					if (!e.MoveNext()) { c.stack.Pop(); continue; }
					if (e.Current is IEnumerator inner) { c.stack.Push(inner); continue; }
					c.wait = e.Current;
					c.frame = frame;
					if (c.wait is WaitForSeconds w) c.until = time + w.seconds;
					else if (c.wait is WaitForSecondsRealtime r) c.until = realTime + r.seconds;
					return;
				}
			}
			catch (Exception ex) { LogException(ex); }
			c.done = true;
		}

		static bool Ready(Coroutine c)
		{
			if (frame <= c.frame) return false;
			switch (c.wait)
			{
				case WaitForSeconds _: return time + 1e-6 >= c.until;
				case WaitForSecondsRealtime _: return realTime + 1e-6 >= c.until;
				case AsyncOperation a: return a.isDone;
				case WWW w: return w.isDone;
				case Coroutine o: return o.done;
				// A yielded WaitForFixedUpdate only waits for the next frame here, whereas Unity
				// resumes it after the next physics step.
				default: return true; // null, a number, WaitForFixedUpdate
			}
		}

		static void RunRoutines()
		{
			for (int i = 0; i < routines.Count; i++)
			{
				var c = routines[i];
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Ready(c)) Step(c);
			}
		}

		static void StopRoutines(MonoBehaviour mb)
		{
			foreach (var c in routines)
				if (c.owner == (object)mb) c.done = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = rotation ?? src.transform.rotation;
			var pairs = new List<KeyValuePair<object, object>>(map);
			foreach (var p in pairs)
				if (p.Key is Component c && !(c is Transform)) CopyFields(c.GetType(), c, p.Value, map, true);
			foreach (var p in pairs)
				if (p.Key is Component c && !(c is Transform)) ((Component)p.Value).Cloned(c);
			Activate(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag };
			go.SetActiveRaw(src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyLocal(src.transform);
			go.transform.SetParentRaw(parent);
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(n, go);
				map[c] = n;
			}
			foreach (var t in src.transform.children) CloneTree(t.gameObject, go.transform, map);
			return go;
		}

		// Every instance field of the class and its bases (the engine's own bookkeeping and
		// [NonSerialized] state excepted), with references into the cloned tree remapped. Of a
		// component only the serialized ones (public or [SerializeField]): the others keep the values
		// the clone was made with, as in Unity.
		static void CopyFields(Type type, object from, object to, Dictionary<object, object> map, bool component = false)
		{
			// For a nested [Serializable] object (component is false), private fields without
			// [SerializeField] are copied too, whereas Unity's serializer copies only public and
			// [SerializeField] fields there as well.
			for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(Declared))
					if (!f.IsNotSerialized && (!component || f.IsPublic || f.IsDefined(typeof(SerializeField)))) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Delegate).IsAssignableFrom(t)
			|| t.Assembly == typeof(object).Assembly || !t.IsSerializable;

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out var m)) return m;
			if (v is Object) return v;
			var t = v.GetType();
			// an inspector listener (a method of a component in the tree) calls the clone's method
			if (v is Delegate d && d.Target is Object o && map.TryGetValue(o, out var nt)) return Delegate.CreateDelegate(t, nt, d.Method);
			if (v is Array a)
			{
				var n = (Array)a.Clone();
				map[v] = n;
				var et = t.GetElementType();
				if (!et.IsValueType || !Plain(et))
					for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (var e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			// Core-library types other than arrays and List<> (a Dictionary, for example) and
			// classes without [Serializable] count as plain, so a serialized field holding such a
			// class instance makes the clone share the original's instance. Unity does not
			// serialize these fields, so its clone keeps what its own field initializer made.
			if (Plain(t)) return v;
			// a [Serializable] class or struct of the game: copy it field by field
			var c = RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) map[v] = c;
			CopyFields(t, v, c, map);
			return c;
		}

		// As Unity's serializer: null public/[SerializeField] fields of string, array, List and
		// [Serializable] class types (UnityEvent, the game's data classes) get empty values.
		internal static void FillSerialized(object o, int depth)
		{
			for (var t = o.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(Declared))
				{
					if (f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(o) != null) continue;
					var ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
					else if (ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && !Plain(ft) && depth < 7
						&& ft.GetConstructor(Type.EmptyTypes) != null)
					{
						v = Activator.CreateInstance(ft);
						FillSerialized(v, depth + 1);
					}
					if (v != null) f.SetValue(o, v);
				}
		}
	}
}
