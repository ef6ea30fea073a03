// Stand-in for the behaviour-tree package behind Panda.Task: the attribute that marks task fields and
// methods, and the running task that a task method completes. Task.Tick is what the package's tree
// does for each task node: it runs the named task with Task.current set and reports the outcome.
using System;
using System.Reflection;

namespace Panda
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Property)]
    public class TaskAttribute : Attribute { }

    public class Task
    {
        /// <summary>The task being ticked.</summary>
        public static Task current { get; private set; }

        bool succeeded;

        public void Succeed() => succeeded = true;

        /// <summary>Ticks the [Task] field or method of that name once: true when it succeeded, false
        /// when it failed, null while it runs. A bool task succeeds when true and fails when false.</summary>
        public static bool? Tick(object target, string name, params object[] args)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
            current = new Task();
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, all | BindingFlags.DeclaredOnly);
                if (field != null && field.IsDefined(typeof(TaskAttribute))) return (bool)field.GetValue(target);
                MethodInfo method = t.GetMethod(name, all | BindingFlags.DeclaredOnly);
                if (method == null || !method.IsDefined(typeof(TaskAttribute))) continue;
                object result = method.Invoke(target, args);
                return method.ReturnType == typeof(bool) ? (bool)result : current.succeeded ? true : (bool?)null;
            }
            throw new ArgumentException("No task named " + name);
        }
    }
}
