// Replacement for System.Windows.Interactivity's event triggers (Blend SDK): Interaction.Triggers, EventTrigger, InvokeCommandAction.
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        public static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>The element's triggers, created and attached on first read (XAML adds to the list it returns).</summary>
        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection(obj);
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    public class TriggerCollection : FreezableCollection<EventTrigger>
    {
        private readonly DependencyObject _owner;

        public TriggerCollection() { }

        internal TriggerCollection(DependencyObject owner)
        {
            _owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                    foreach (EventTrigger trigger in e.NewItems) trigger.Attach(_owner);
            };
        }

        protected override Freezable CreateInstanceCore() { return new TriggerCollection(); }
    }

    /// <summary>Runs its actions when the named event of the element it sits on is raised.</summary>
    [ContentProperty("Actions")]
    public class EventTrigger : Freezable
    {
        public string EventName { get; set; }
        public FreezableCollection<InvokeCommandAction> Actions { get; } = new FreezableCollection<InvokeCommandAction>();

        internal void Attach(DependencyObject source)
        {
            EventInfo info = source.GetType().GetEvent(EventName ?? "Loaded");
            if (info == null) return;
            MethodInfo run = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            info.AddEventHandler(source, Delegate.CreateDelegate(info.EventHandlerType, this, run));
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (var action in Actions) action.Invoke();
        }

        protected override Freezable CreateInstanceCore() { return new EventTrigger(); }
    }

    /// <summary>Executes a bound command with its parameter.</summary>
    public class InvokeCommandAction : Freezable
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(InvokeCommandAction));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter", typeof(object), typeof(InvokeCommandAction));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        internal void Invoke()
        {
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }

        protected override Freezable CreateInstanceCore() { return new InvokeCommandAction(); }
    }
}
