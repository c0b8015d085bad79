// Stand-in for Windows Workflow Foundation 3's component model, which Mono does not ship in a
// working form: only the members that the business layer calls. Activities hold their values in
// dependency properties, and a property bound with an ActivityBind reads and writes the property
// of another activity up the tree.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System.Workflow.ComponentModel
{
    public sealed class DependencyProperty
    {
        private static readonly Dictionary<Type, Dictionary<string, DependencyProperty>> registered = new Dictionary<Type, Dictionary<string, DependencyProperty>>();

        private DependencyProperty(Type propertyType)
        {
            PropertyType = propertyType;
        }

        public Type PropertyType { get; private set; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            lock (registered)
            {
                Dictionary<string, DependencyProperty> owned;
                if (!registered.TryGetValue(ownerType, out owned))
                    registered[ownerType] = owned = new Dictionary<string, DependencyProperty>();
                DependencyProperty property = new DependencyProperty(propertyType);
                owned.Add(name, property);
                return property;
            }
        }

        /// <summary>
        /// The property that ownerType registered under name; the owner's static fields register
        /// their properties, so its static constructor runs first.
        /// </summary>
        public static DependencyProperty FromName(string name, Type ownerType)
        {
            RuntimeHelpers.RunClassConstructor(ownerType.TypeHandle);
            lock (registered)
            {
                Dictionary<string, DependencyProperty> owned;
                DependencyProperty property = null;
                if (registered.TryGetValue(ownerType, out owned))
                    owned.TryGetValue(name, out property);
                return property;
            }
        }
    }

    public sealed class ActivityBind
    {
        public ActivityBind()
        { }

        public ActivityBind(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; set; }
        public string Path { get; set; }

        /// <summary>
        /// The property Path of the activity named Name, looked for from the bound activity up
        /// through its parents.
        /// </summary>
        private PropertyInfo Resolve(Activity bound, out Activity target)
        {
            for (target = bound; target != null && target.Name != Name; target = target.Parent)
            { }
            if (target == null)
                throw new InvalidOperationException("No activity named " + Name + " above " + bound.Name);
            PropertyInfo property = target.GetType().GetProperty(Path);
            if (property == null)
                throw new InvalidOperationException(Name + " has no property " + Path);
            return property;
        }

        internal object GetValue(Activity bound)
        {
            Activity target;
            return Resolve(bound, out target).GetValue(target, null);
        }

        internal void SetValue(Activity bound, object value)
        {
            Activity target;
            Resolve(bound, out target).SetValue(target, value, null);
        }
    }

    public enum ActivityExecutionStatus
    {
        Closed
    }

    public sealed class ActivityExecutionContext
    {
        internal ActivityExecutionContext()
        { }
    }

    public class Activity
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
        private readonly Dictionary<DependencyProperty, ActivityBind> bindings = new Dictionary<DependencyProperty, ActivityBind>();

        public string Name { get; set; }
        public CompositeActivity Parent { get; internal set; }

        /// <summary>
        /// A bound property reads through its binding; a value-type property never set reads as
        /// its type's default.
        /// </summary>
        public object GetValue(DependencyProperty dependencyProperty)
        {
            ActivityBind bind;
            if (bindings.TryGetValue(dependencyProperty, out bind))
                return bind.GetValue(this);
            object value;
            if (values.TryGetValue(dependencyProperty, out value))
                return value;
            return dependencyProperty.PropertyType.IsValueType ? Activator.CreateInstance(dependencyProperty.PropertyType) : null;
        }

        public void SetValue(DependencyProperty dependencyProperty, object value)
        {
            ActivityBind bind;
            if (bindings.TryGetValue(dependencyProperty, out bind))
                bind.SetValue(this, value);
            else
                values[dependencyProperty] = value;
        }

        public void SetBinding(DependencyProperty dependencyProperty, ActivityBind bind)
        {
            bindings[dependencyProperty] = bind;
        }

        protected internal virtual ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>
    /// The children of a composite activity; each child added has the composite as its parent.
    /// </summary>
    public sealed class ActivityCollection : Collection<Activity>
    {
        private readonly CompositeActivity owner;

        internal ActivityCollection(CompositeActivity owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Activity item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class CompositeActivity : Activity
    {
        public CompositeActivity()
        {
            Activities = new ActivityCollection(this);
        }

        public ActivityCollection Activities { get; private set; }
        public bool CanModifyActivities { get; set; }

        /// <summary>
        /// Runs the children in order.
        /// </summary>
        protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            foreach (Activity activity in Activities)
                activity.Execute(executionContext);
            return ActivityExecutionStatus.Closed;
        }
    }
}

// The business layer imports these namespaces and uses nothing in them; each type is there so
// that the import resolves.
namespace System.Workflow.ComponentModel.Compiler
{
    internal static class CompilerNamespace { }
}

namespace System.Workflow.ComponentModel.Serialization
{
    internal static class SerializationNamespace { }
}

namespace System.Workflow.ComponentModel.Design
{
    internal static class DesignNamespace { }
}

namespace System.Workflow.Activities.Rules
{
    internal static class RulesNamespace { }
}
