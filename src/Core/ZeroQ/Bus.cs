/*
 * Routes topic messages to the [Subscribe] methods of registered objects by reflection. Register
 * reads a type's handlers once through HandlersOf, files one Subscription per handler under its
 * topic, and then replays any stored model payload. Publish walks a topic's list in rounds, and
 * Deliver converts the payload with TryConvert before it invokes the method. Subscriptions are
 * shared between the topic lists and the per-subscriber lists, and their active flag keeps arrays
 * copied during delivery from reaching objects that were unregistered. DelayedPublish and
 * DelayedRegister just hand off to the IBusDelegate.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

using Fenremex.Core.Logging;

namespace Fenremex.Core.ZeroQ {

	/// <summary>
	/// The message bus. Registering an object subscribes its [Subscribe] methods to their
	/// topics; publishing calls every subscriber of the topic in registration order, then those
	/// that subscribed while it was being delivered (a handler may create the object that handles
	/// the same message); an object that registers again while it is delivered is not called
	/// twice. A "model://" topic keeps its last payload, and an object that subscribes to it later
	/// is handed that payload when it registers. A subscriber that is unregistered or destroyed
	/// while a message is being delivered is not called for it afterwards.
	/// </summary>
	public class Bus {
		private const string ModelPrefix = "model://";
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static readonly SmartLogger logger = SmartLogger.GetLogger<Bus>();

		/// <summary>
		/// Shared by every Bus. A type's handlers are found by reflection once and reused, and
		/// these same Handler objects are what Publish compares to spot an object that registered
		/// again.
		/// </summary>
		private static readonly Dictionary<Type, List<Handler>> handlersByType = new Dictionary<Type, List<Handler>>();

		private class Handler {
			public string topic;
			public MethodInfo method;
			public Type parameter;
		}

		private class Subscription {
			public object target;
			public Handler handler;
			/// <summary>
			/// Cleared by UnRegister, so arrays copied from a topic list before the unregistration
			/// skip this subscription.
			/// </summary>
			public bool active = true;
		}

		private readonly IBusDelegate busDelegate;
		private readonly Dictionary<string, List<Subscription>> topics = new Dictionary<string, List<Subscription>>();
		/// <summary>
		/// Keys are compared by reference, so two subscribers whose Equals says they match still
		/// register separately.
		/// </summary>
		private readonly Dictionary<object, List<Subscription>> subscribers = new Dictionary<object, List<Subscription>>(ReferenceEqualityComparer.Instance);
		private readonly Dictionary<string, object> models = new Dictionary<string, object>();

		public Bus(IBusDelegate busDelegate) {
			this.busDelegate = busDelegate;
		}

		/// <summary>
		/// Registering an object that is already registered does nothing.
		/// </summary>
		public void Register(object subscriber) {
			if (subscribers.ContainsKey(subscriber)) return;
			List<Subscription> subscriptions = HandlersOf(subscriber.GetType())
				.Select(h => new Subscription { target = subscriber, handler = h })
				.ToList();
			subscribers[subscriber] = subscriptions;
			foreach (Subscription subscription in subscriptions) {
				List<Subscription> list;
				if (!topics.TryGetValue(subscription.handler.topic, out list)) {
					list = new List<Subscription>();
					topics[subscription.handler.topic] = list;
				}
				list.Add(subscription);
			}
			foreach (Subscription subscription in subscriptions) {
				object model;
				// active is checked because delivering one model may unregister the subscriber,
				// for instance when it turns out to be a destroyed Unity object.
				if (subscription.active && models.TryGetValue(subscription.handler.topic, out model)) {
					Deliver(subscription, model);
				}
			}
		}

		public void UnRegister(object subscriber) {
			List<Subscription> subscriptions;
			if (!subscribers.TryGetValue(subscriber, out subscriptions)) return;
			subscribers.Remove(subscriber);
			foreach (Subscription subscription in subscriptions) {
				subscription.active = false;
				// The topic list exists, since Register created it for each of these
				// subscriptions.
				topics[subscription.handler.topic].Remove(subscription);
			}
		}

		public void Publish(string evt) {
			Publish(evt, null);
		}

		public void Publish(string evt, object payload) {
			if (evt.StartsWith(ModelPrefix)) {
				// The model is stored before delivery, so a subscriber that one of the handlers
				// registers already receives it inside Register.
				models[evt] = payload;
			}
			List<Subscription> list;
			if (!topics.TryGetValue(evt, out list)) return;
			List<Subscription> reached = new List<Subscription>();
			Subscription[] pending = list.ToArray();
			while (pending.Length > 0) {
				foreach (Subscription subscription in pending) {
					reached.Add(subscription);
					if (subscription.active) Deliver(subscription, payload);
				}
				// Model topics stop after one round. A subscriber added during delivery got the
				// payload from Register, and a second round would call it again.
				if (evt.StartsWith(ModelPrefix)) return;
				// Matches by handler and target rather than by Subscription, because registering
				// again makes new Subscription objects that hold the same cached Handler.
				pending = list.Where(s => !reached.Any(r => r.handler == s.handler && ReferenceEquals(r.target, s.target))).ToArray();
			}
		}

		public void DelayedPublish(string evt) {
			busDelegate.DelayedPublish(evt, null);
		}

		public void DelayedPublish(string evt, object payload) {
			busDelegate.DelayedPublish(evt, payload);
		}

		public void DelayedRegister(object subscriber) {
			busDelegate.DelayedRegister(subscriber);
		}

		private void Deliver(Subscription subscription, object payload) {
			UnityEngine.Object unityObject = subscription.target as UnityEngine.Object;
			// A destroyed Unity object is non-null as a reference but compares equal to null
			// through Unity's == operator. It is dropped from the bus instead of being invoked.
			if (!ReferenceEquals(unityObject, null) && unityObject == null) {
				UnRegister(subscription.target);
				return;
			}
			Handler handler = subscription.handler;
			object[] arguments = new object[0];
			if (handler.parameter != null) {
				object argument;
				if (!TryConvert(payload, handler.parameter, out argument)) {
					// payload is non-null here, since TryConvert accepts every null payload.
					logger.Warning("{0}.{1} takes {2}, but '{3}' carried {4}", handler.method.DeclaringType.Name, handler.method.Name, handler.parameter.Name, handler.topic, payload.GetType().Name);
					return;
				}
				arguments = new object[] { argument };
			}
			// A handler that throws is logged, and the remaining subscribers are still called.
			try {
				handler.method.Invoke(subscription.target, arguments);
			} catch (TargetInvocationException e) {
				logger.Error("{0}.{1} failed on '{2}': {3}", handler.method.DeclaringType.Name, handler.method.Name, handler.topic, e.InnerException);
			}
		}

		/// <summary>
		/// A null payload gives null or the type's default value; numbers, strings and enums are
		/// converted between each other.
		/// </summary>
		private static bool TryConvert(object payload, Type type, out object argument) {
			argument = null;
			if (payload == null) {
				// For a Nullable parameter this yields null.
				if (type.IsValueType) argument = Activator.CreateInstance(type);
				return true;
			}
			if (type.IsInstanceOfType(payload)) {
				argument = payload;
				return true;
			}
			Type target = Nullable.GetUnderlyingType(type) ?? type;
			try {
				if (target.IsEnum) {
					string name = payload as string;
					// A string is parsed by member name, and a number such as 2 becomes the member
					// with that value. Anything else throws and is rejected below.
					argument = name != null ? Enum.Parse(target, name) : Enum.ToObject(target, payload);
					return true;
				}
				if (payload is IConvertible && typeof(IConvertible).IsAssignableFrom(target)) {
					// For example, a long 3 becomes an int 3 and the string "1.5" becomes the
					// double 1.5. A long of 3000000000 for an int throws OverflowException, and
					// the payload is rejected.
					argument = Convert.ChangeType(payload, target, CultureInfo.InvariantCulture);
					return true;
				}
			} catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException) {
			}
			return false;
		}

		private static List<Handler> HandlersOf(Type type) {
			List<Handler> handlers;
			if (handlersByType.TryGetValue(type, out handlers)) return handlers;
			handlers = new List<Handler>();
			HashSet<MethodInfo> seen = new HashSet<MethodInfo>();
			// Walks from the type up through its bases. DeclaredOnly gives each level's own
			// methods, and the inherit flag lets an override without the attribute keep its base's
			// [Subscribe].
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				foreach (MethodInfo method in t.GetMethods(Declared)) {
					SubscribeAttribute subscribe = (SubscribeAttribute)Attribute.GetCustomAttribute(method, typeof(SubscribeAttribute), true);
					// Keying on the base definition lists an overridden method once, from the most
					// derived class, which is met first.
					if (subscribe == null || subscribe.Event == null || !seen.Add(method.GetBaseDefinition())) continue;
					ParameterInfo[] parameters = method.GetParameters();
					if (parameters.Length > 1) {
						logger.Warning("{0}.{1} takes more than one parameter and is not subscribed", type.Name, method.Name);
						continue;
					}
					handlers.Add(new Handler {
						topic = subscribe.Event,
						method = method,
						parameter = parameters.Length == 1 ? parameters[0].ParameterType : null
					});
				}
			}
			handlersByType[type] = handlers;
			return handlers;
		}
	}
}
