// Stand-in for strangeioc's injection (strange.extensions.injector.impl): [Inject] properties and fields filled by
// type, [PostConstruct] methods run after, bindings to a type, a singleton or a value, and cross-context bindings
// shared by every context's binder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Unlike strangeioc's Inject, this attribute takes no name, so there are no named bindings here:
/// each binder holds one binding per type.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class Inject : Attribute
{
}

/// <summary>
/// strangeioc's PostConstruct can take a priority that orders the calls; this one takes none, and
/// Inject runs the methods base class first.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute
{
}

namespace strange.extensions.injector.impl
{
    public class InjectionException : Exception
    {
        public InjectionException(string message) : base(message)
        {
        }
    }

    public class InjectionBinding
    {
        internal readonly InjectionBinder owner;
        internal readonly Type key;
        internal Type concrete;
        internal object value;
        internal bool singleton;
        internal bool injected;

        internal InjectionBinding(InjectionBinder owner, Type key)
        {
            this.owner = owner;
            this.key = key;
            concrete = key;
        }

        public InjectionBinding To<T>()
        {
            concrete = typeof(T);
            return this;
        }

        public InjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public InjectionBinding ToValue(object instance)
        {
            value = instance;
            singleton = true;
            return this;
        }

        /// <summary>Moves the binding to the binder every context shares.</summary>
        public InjectionBinding CrossContext()
        {
            owner.Remove(key);
            InjectionBinder.Shared.Add(this);
            return this;
        }
    }

    public class InjectionBinder
    {
        private static InjectionBinder _shared;
        private readonly Dictionary<Type, InjectionBinding> _bindings = new Dictionary<Type, InjectionBinding>();
        private readonly InjectionBinder _parent;

        static InjectionBinder() => PlayerLoop.Resetting += () => _shared = null;

        internal static InjectionBinder Shared => _shared ??= new InjectionBinder(null);

        internal InjectionBinder(InjectionBinder parent) => _parent = parent;

        public InjectionBinding Bind<T>() => Bind(typeof(T));

        public InjectionBinding Bind(Type type)
        {
            var binding = new InjectionBinding(this, type);
            _bindings[type] = binding;
            return binding;
        }

        internal void Remove(Type type) => _bindings.Remove(type);

        internal void Add(InjectionBinding binding) => _bindings[binding.key] = binding;

        public InjectionBinding GetBinding(Type type) =>
            _bindings.TryGetValue(type, out var binding) ? binding : _parent?.GetBinding(type);

        public T GetInstance<T>() => (T)GetInstance(typeof(T));

        public object GetInstance(Type type)
        {
            var binding = GetBinding(type) ?? throw new InjectionException("No binding for " + type.FullName);
            if (binding.value != null)
            {
                if (!binding.injected)
                {
                    binding.injected = true;
                    Inject(binding.value);
                }

                return binding.value;
            }

            var instance = Activator.CreateInstance(binding.concrete, true);
            if (binding.singleton)
            {
                binding.value = instance;
                binding.injected = true;
            }

            Inject(instance);
            return instance;
        }

        /// <summary>Fills the [Inject] members of the object, then runs its [PostConstruct] methods.</summary>
        public void Inject(object target)
        {
            foreach (var member in Members(target.GetType()))
            {
                var type = member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;
                var value = GetInstance(type);
                if (member is PropertyInfo property) property.SetValue(target, value);
                else ((FieldInfo)member).SetValue(target, value);
            }

            foreach (var method in Hierarchy(target.GetType()).SelectMany(t => t.GetMethods(Flags)).Where(m => m.IsDefined(typeof(PostConstruct), false)))
                method.Invoke(target, null);
        }

        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static IEnumerable<Type> Hierarchy(Type type)
        {
            var types = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType) types.Insert(0, t);
            return types;
        }

        private static IEnumerable<MemberInfo> Members(Type type) =>
            Hierarchy(type).SelectMany(t => t.GetProperties(Flags).Cast<MemberInfo>().Concat(t.GetFields(Flags)))
                .Where(m => m.IsDefined(typeof(Inject), true));
    }
}
