using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

using Fenremex.Core.Logging;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// The object graph. A type (and name) is bound by a registered module: the module itself by
	/// its class, and each of its [Provides] methods by return type and Name, with the method's
	/// parameters resolved from the graph. A concrete class that is asked for and not bound is
	/// built: through its [Inject] constructor, else its parameterless one, then its [Inject]
	/// members are filled; a component class gets a new GameObject of its own and wakes there.
	/// [Singleton] classes and providers give one instance per graph.
	/// </summary>
	public class ObjectGraph {
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static readonly SmartLogger logger = SmartLogger.GetLogger<ObjectGraph>();

		private static readonly Dictionary<Type, Type> implementations = new Dictionary<Type, Type> {
			{ typeof(ITimelineManager), typeof(TimelineManager) },
			{ typeof(IAnalytics), typeof(LogAnalytics) }
		};

		public static ObjectGraph main;

		private class Binding {
			public Type type;
			public string name;
			public object module;
			public MethodInfo provider;
			public bool singleton;
			public object instance;
			public bool made;
		}

		private class Point {
			public FieldInfo field;
			public PropertyInfo property;
			public string name;
			public bool component;
		}

		private static readonly Dictionary<Type, List<Point>> pointsByType = new Dictionary<Type, List<Point>>();

		private readonly List<Binding> bindings = new List<Binding>();
		private readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();
		private readonly List<string> making = new List<string>();

		public static ObjectGraph Create(object moduleProvider) {
			ObjectGraph graph = new ObjectGraph();
			graph.RegisterModule(moduleProvider);
			return graph;
		}

		/// <summary>
		/// Binds the module by its class and each of its [Provides] methods. A later binding of the
		/// same type and name replaces the earlier one.
		/// </summary>
		public void RegisterModule(object module) {
			Bind(new Binding { type = module.GetType(), module = module, instance = module, made = true });

			List<Type> levels = new List<Type>();
			for (Type t = module.GetType(); t != null && t != typeof(object); t = t.BaseType) {
				levels.Insert(0, t);
			}
			foreach (Type t in levels) {
				foreach (MethodInfo method in t.GetMethods(Declared)) {
					ProvidesAttribute provides = (ProvidesAttribute)Attribute.GetCustomAttribute(method, typeof(ProvidesAttribute));
					if (provides == null) continue;
					Bind(new Binding {
						type = method.ReturnType,
						name = provides.Name,
						module = module,
						provider = method,
						singleton = method.IsDefined(typeof(SingletonAttribute), true)
					});
				}
			}
		}

		/// <summary>
		/// Builds one instance of each type and registers it as a module.
		/// </summary>
		public void RegisterModules(params Type[] types) {
			foreach (Type type in types) {
				RegisterModule(Make(type));
			}
		}

		/// <summary>
		/// Binds an instance under a name, for [Inject(name)] members of its type.
		/// </summary>
		public void Bind(string name, object instance) {
			Bind(new Binding { type = instance.GetType(), name = name, instance = instance, made = true });
		}

		public T Get<T>() {
			return (T)Resolve(typeof(T), null);
		}

		internal T Get<T>(string name) {
			return (T)Resolve(typeof(T), name);
		}

		/// <summary>
		/// Fills the [Inject] fields and properties of an object built elsewhere and, on a
		/// component, its [InjectComponent] fields.
		/// </summary>
		public void Resolve(object target) {
			foreach (Point point in PointsOf(target.GetType())) {
				if (point.component) {
					Component component = target as Component;
					if (component != null) InjectComponent(component, point.field, point.name);
				} else if (point.field != null) {
					point.field.SetValue(target, Resolve(point.field.FieldType, point.name));
				} else {
					point.property.SetValue(target, Resolve(point.property.PropertyType, point.name), null);
				}
			}
		}

		private static List<Point> PointsOf(Type type) {
			List<Point> points;
			if (pointsByType.TryGetValue(type, out points)) return points;
			points = new List<Point>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(Declared)) {
					InjectAttribute inject = (InjectAttribute)Attribute.GetCustomAttribute(field, typeof(InjectAttribute));
					if (inject != null) points.Add(new Point { field = field, name = inject.Name });
					InjectComponentAttribute injectComponent = (InjectComponentAttribute)Attribute.GetCustomAttribute(field, typeof(InjectComponentAttribute));
					if (injectComponent != null) points.Add(new Point { field = field, name = injectComponent.Name, component = true });
				}
				foreach (PropertyInfo property in t.GetProperties(Declared)) {
					InjectAttribute inject = (InjectAttribute)Attribute.GetCustomAttribute(property, typeof(InjectAttribute));
					if (inject != null) points.Add(new Point { property = property, name = inject.Name });
				}
			}
			pointsByType[type] = points;
			return points;
		}

		internal object Resolve(Type type, string name) {
			Binding binding = Find(type, name);
			if (binding != null) return Provide(binding);
			if (name != null) {
				throw new IOCException(string.Format("nothing is bound to the name '{0}' for {1}", name, type.FullName));
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Lazy<>)) {
				return Activator.CreateInstance(type, this);
			}
			Type implementation;
			if (implementations.TryGetValue(type, out implementation)) {
				type = implementation;
			}
			if (type.IsInterface || type.IsAbstract) {
				throw new IOCException(string.Format("nothing is bound to {0}", type.FullName));
			}
			return Make(type);
		}

		private void Bind(Binding binding) {
			int index = bindings.FindIndex(b => b.type == binding.type && b.name == binding.name);
			if (index >= 0) {
				Binding old = bindings[index];
				bool same = binding.provider != null
					? ReferenceEquals(old.module, binding.module) && old.provider == binding.provider
					: ReferenceEquals(old.instance, binding.instance);
				if (same) return;
				bindings.RemoveAt(index);
			}
			bindings.Add(binding);
		}

		private Binding Find(Type type, string name) {
			Binding binding = bindings.Find(b => b.type == type && b.name == name);
			if (binding == null && name != null) {
				binding = bindings.LastOrDefault(b => b.name == name && type.IsAssignableFrom(b.type));
			}
			return binding;
		}

		private object Provide(Binding binding) {
			if (binding.made) return binding.instance;
			Enter(binding.type, binding.name);
			try {
				object value = Invoke(() => binding.provider.Invoke(binding.module, Arguments(binding.provider.GetParameters())));
				if (binding.singleton && value != null) {
					binding.instance = value;
					binding.made = true;
				}
				return value;
			} finally {
				Leave(binding.type, binding.name);
			}
		}

		/// <summary>
		/// A singleton is kept before its members are filled, so two singletons may inject each
		/// other; any other loop is an error.
		/// </summary>
		private object Make(Type type) {
			object instance;
			if (singletons.TryGetValue(type, out instance)) return instance;
			Enter(type);
			try {
				if (typeof(Component).IsAssignableFrom(type)) {
					instance = new GameObject(type.Name).AddComponent(type);
					if (!(instance is MonoBehaviourV2)) Resolve(instance);
				} else {
					instance = Construct(type);
				}
				if (type.IsDefined(typeof(SingletonAttribute), true)) {
					singletons[type] = instance;
				}
				if (!(instance is Component)) Resolve(instance);
				return instance;
			} finally {
				Leave(type);
			}
		}

		private object Construct(Type type) {
			ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			ConstructorInfo constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute), false))
				?? constructors.FirstOrDefault(c => c.GetParameters().Length == 0);
			if (constructor == null) {
				throw new IOCException(string.Format("{0} has neither an [Inject] constructor nor a parameterless one", type.FullName));
			}
			return Invoke(() => constructor.Invoke(Arguments(constructor.GetParameters())));
		}

		private object[] Arguments(ParameterInfo[] parameters) {
			object[] arguments = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++) {
				InjectAttribute inject = (InjectAttribute)Attribute.GetCustomAttribute(parameters[i], typeof(InjectAttribute));
				arguments[i] = Resolve(parameters[i].ParameterType, inject == null ? null : inject.Name);
			}
			return arguments;
		}

		private void InjectComponent(Component owner, FieldInfo field, string childName) {
			Transform child = Hierarchy.FindChild(owner.transform, childName, field.FieldType);
			if (child == null) {
				logger.Error("{0}: no child '{1}' with a {2}", owner.GetType().Name, childName, field.FieldType.Name);
				return;
			}
			if (field.FieldType == typeof(GameObject)) {
				field.SetValue(owner, child.gameObject);
			} else if (field.FieldType.IsInstanceOfType(child)) {
				field.SetValue(owner, child);
			} else {
				Component component = child.GetComponent(field.FieldType);
				MonoBehaviourV2 script = component as MonoBehaviourV2;
				if (script != null && script.gameObject.activeInHierarchy) script.ResolveOnce();
				field.SetValue(owner, component);
			}
		}

		/// <summary>
		/// A named binding is its own step, so a provider may take the named binding of its type.
		/// </summary>
		private void Enter(Type type, string name = null) {
			string step = Step(type, name);
			if (making.Contains(step)) {
				IEnumerable<string> loop = making.Skip(making.IndexOf(step)).Concat(new string[] { step });
				throw new IOCException("circular dependency: " + string.Join(" -> ", loop.ToArray()));
			}
			making.Add(step);
		}

		private void Leave(Type type, string name = null) {
			making.Remove(Step(type, name));
		}

		private static string Step(Type type, string name) {
			return name == null ? type.FullName : type.FullName + " '" + name + "'";
		}

		private static object Invoke(Func<object> call) {
			try {
				return call();
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
