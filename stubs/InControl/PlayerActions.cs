// Stand-in for InControl: player actions, action sets, their bindings, listening for a new binding, Save and Load.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace InControl
{
    public enum BindingSourceRejectionType { None, DuplicateBindingOnAction, DuplicateBindingOnActionSet }

    public abstract class BindingSource : IEquatable<BindingSource>
    {
        public abstract string Name { get; }
        /// <summary>The value this binding reads now, on the given device for a controller binding.</summary>
        public abstract float GetValue(InputDevice device);
        internal abstract string Code { get; }

        public bool Equals(BindingSource other) => !ReferenceEquals(other, null) && other.Code == Code;
        public override bool Equals(object obj) => Equals(obj as BindingSource);
        public override int GetHashCode() => Code.GetHashCode();
        public static bool operator ==(BindingSource a, BindingSource b) => ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        public static bool operator !=(BindingSource a, BindingSource b) => !(a == b);

        internal static BindingSource Parse(string code)
        {
            string v = code.Substring(2);
            switch (code[0])
            {
                case 'K': return new KeyBindingSource(v.Split('+').Select(k => (Key)Enum.Parse(typeof(Key), k)).ToArray());
                case 'M': return new MouseBindingSource((Mouse)Enum.Parse(typeof(Mouse), v));
                default: return new DeviceBindingSource((InputControlType)Enum.Parse(typeof(InputControlType), v));
            }
        }
    }

    /// <summary>A key, or a combination of keys all held.</summary>
    public class KeyBindingSource : BindingSource
    {
        readonly Key[] keys;
        public KeyBindingSource(params Key[] keys) { this.keys = keys; }
        public override string Name => string.Join(" + ", keys.Select(k => k.ToString()).ToArray());
        public override float GetValue(InputDevice device) => keys.Length > 0 && keys.All(InputManager.KeyDown) ? 1f : 0f;
        internal override string Code => "K:" + string.Join("+", keys.Select(k => k.ToString()).ToArray());
    }

    public class MouseBindingSource : BindingSource
    {
        readonly Mouse control;
        public MouseBindingSource(Mouse control) { this.control = control; }
        public override string Name => control.ToString();
        public override float GetValue(InputDevice device) => InputManager.MouseValue(control);
        internal override string Code => "M:" + control;
    }

    public class DeviceBindingSource : BindingSource
    {
        readonly InputControlType control;
        public DeviceBindingSource(InputControlType control) { this.control = control; }
        public override string Name => control.ToString();
        public override float GetValue(InputDevice device) => device == null ? 0f : device.GetControl(control).Value;
        internal override string Code => "D:" + control;
    }

    public class BindingListenOptions
    {
        public bool IncludeControllers = true, IncludeKeys = true, IncludeMouseButtons;
        /// <summary>
        /// Nothing in this stub reads IncludeUnknownControllers or IncludeNonStandardControls.
        /// InControl uses them to decide whether unknown devices and non-standard controls can be
        /// bound while listening.
        /// </summary>
        public bool IncludeModifiersAsFirstClassKeys, IncludeUnknownControllers, IncludeNonStandardControls;
        public bool AllowDuplicateBindingsPerSet;
        /// <summary>0 means no limit; at the limit the oldest binding gives way to the new one.</summary>
        public uint MaxAllowedBindings;
        /// <summary>Returning false ignores the input found, and listening goes on once it is released.</summary>
        public Func<PlayerAction, BindingSource, bool> OnBindingFound;
        public Action<PlayerAction, BindingSource> OnBindingAdded;
        public Action<PlayerAction, BindingSource, BindingSourceRejectionType> OnBindingRejected;
    }

    public class PlayerAction : OneAxisInputControl
    {
        readonly List<BindingSource> bindings = new List<BindingSource>();
        readonly List<BindingSource> defaults = new List<BindingSource>();
        bool listenArmed;

        public string Name { get; }
        public PlayerActionSet Owner { get; }
        public BindingListenOptions ListenOptions;
        public ReadOnlyCollection<BindingSource> Bindings => bindings.AsReadOnly();
        public bool IsListeningForBinding => Owner.listening == this;

        public PlayerAction(string name, PlayerActionSet owner)
        {
            Name = name;
            Owner = owner;
            owner.actions.Add(this);
        }

        public void AddDefaultBinding(params Key[] keys) => AddDefaultBinding(new KeyBindingSource(keys));
        public void AddDefaultBinding(Mouse control) => AddDefaultBinding(new MouseBindingSource(control));
        public void AddDefaultBinding(InputControlType control) => AddDefaultBinding(new DeviceBindingSource(control));
        public void AddDefaultBinding(BindingSource binding)
        {
            if (defaults.Contains(binding)) return;
            defaults.Add(binding);
            AddBinding(binding);
        }

        public bool AddBinding(BindingSource binding)
        {
            if (binding == null || bindings.Contains(binding)) return false;
            bindings.Add(binding);
            return true;
        }

        public bool RemoveBinding(BindingSource binding) => bindings.Remove(binding);
        public void ClearBindings() => bindings.Clear();
        internal void ResetBindings() { bindings.Clear(); bindings.AddRange(defaults); }
        internal bool HasBinding(BindingSource binding) => bindings.Contains(binding);

        public void ListenForBinding()
        {
            Owner.listening = this;
            listenArmed = false;
        }

        public void StopListeningForBinding() { if (IsListeningForBinding) Owner.listening = null; }

        internal void Update(InputDevice device, bool enabled)
        {
            float value = 0f;
            if (enabled)
                foreach (var b in bindings) value = InputDevice.Larger(value, b.GetValue(device));
            Commit(value);
        }

        /// <summary>Waits until nothing is held, then takes the first key, button or control pressed.</summary>
        internal void Listen(InputDevice device)
        {
            var options = ListenOptions ?? Owner.ListenOptions;
            bool held = InputManager.KeysDown.Any() || InputManager.MouseButtonsDown.Any() || (device != null && device.Controls.Any(c => c.IsPressed));
            if (!held) { listenArmed = true; return; }
            BindingSource found = listenArmed ? Find(options, device) : null;
            if (found == null) return;
            if (options.OnBindingFound != null && !options.OnBindingFound(this, found)) { listenArmed = false; return; }
            var rejection = HasBinding(found) ? BindingSourceRejectionType.DuplicateBindingOnAction
                : !options.AllowDuplicateBindingsPerSet && Owner.actions.Any(a => a.HasBinding(found)) ? BindingSourceRejectionType.DuplicateBindingOnActionSet
                : BindingSourceRejectionType.None;
            StopListeningForBinding();
            if (rejection != BindingSourceRejectionType.None)
            {
                options.OnBindingRejected?.Invoke(this, found, rejection);
                return;
            }
            while (options.MaxAllowedBindings > 0 && bindings.Count >= options.MaxAllowedBindings) bindings.RemoveAt(0);
            bindings.Add(found);
            options.OnBindingAdded?.Invoke(this, found);
        }

        static bool IsModifier(Key k) => k >= Key.LeftShift && k <= Key.RightCommand;

        static BindingSource Find(BindingListenOptions options, InputDevice device)
        {
            if (options.IncludeKeys)
            {
                var down = InputManager.KeysDown.OrderBy(k => k).ToList();
                if (options.IncludeModifiersAsFirstClassKeys) { if (down.Count > 0) return new KeyBindingSource(down[0]); }
                else if (down.Any(k => !IsModifier(k)))
                    return new KeyBindingSource(down.Where(IsModifier).Concat(new[] { down.First(k => !IsModifier(k)) }).ToArray());
            }
            if (options.IncludeMouseButtons)
                foreach (var m in InputManager.MouseButtonsDown) return new MouseBindingSource(m);
            if (options.IncludeControllers && device != null)
                foreach (var c in device.Controls)
                    if (c.IsPressed) return new DeviceBindingSource(c.Target);
            return null;
        }
    }

    public class PlayerTwoAxisAction : TwoAxisInputControl
    {
        readonly PlayerAction negX, posX, negY, posY;
        internal PlayerTwoAxisAction(PlayerAction negX, PlayerAction posX, PlayerAction negY, PlayerAction posY)
        {
            this.negX = negX; this.posX = posX; this.negY = negY; this.posY = posY;
        }
        internal void Update() => Set(posX.Value - negX.Value, posY.Value - negY.Value);
    }

    public abstract class PlayerActionSet
    {
        internal readonly List<PlayerAction> actions = new List<PlayerAction>();
        readonly List<PlayerTwoAxisAction> twoAxisActions = new List<PlayerTwoAxisAction>();
        internal PlayerAction listening;

        /// <summary>The device its controller bindings read; null follows InputManager.ActiveDevice.</summary>
        public InputDevice Device { get; set; }
        public bool Enabled { get; set; } = true;
        public BindingListenOptions ListenOptions { get; set; } = new BindingListenOptions();
        public ReadOnlyCollection<PlayerAction> Actions => actions.AsReadOnly();

        protected PlayerActionSet() { InputManager.sets.Add(this); }

        protected PlayerAction CreatePlayerAction(string name) => new PlayerAction(name, this);

        protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
        {
            var a = new PlayerTwoAxisAction(negativeX, positiveX, negativeY, positiveY);
            twoAxisActions.Add(a);
            return a;
        }

        internal void Update(InputDevice activeDevice)
        {
            var device = Device ?? activeDevice;
            foreach (var a in actions) a.Update(device, Enabled);
            foreach (var a in twoAxisActions) a.Update();
            listening?.Listen(device);
        }

        /// <summary>Brings every action back to its default bindings.</summary>
        public void Reset() { foreach (var a in actions) a.ResetBindings(); }

        /// <summary>Stops the set: its actions read nothing from now on.</summary>
        public void Destroy() => InputManager.sets.Remove(this);

        /// <summary>The bindings of every action, as text for Load.</summary>
        public string Save() => string.Join(";", actions.Select(a => a.Name + "=" + string.Join(",", a.Bindings.Select(b => b.Code).ToArray())).ToArray());

        /// <summary>
        /// Load reads only the plain text this stub's Save writes, such as
        /// "Jump=K:Space,D:Action1;Fire=M:LeftButton". It cannot read InControl's own encoded save
        /// data. An entry with no '=' or an unknown action name is skipped. A matched action loses
        /// all its bindings before the listed codes are parsed back in. A malformed code throws
        /// from Enum.Parse.
        /// </summary>
        public void Load(string data)
        {
            if (string.IsNullOrEmpty(data)) return;
            foreach (var entry in data.Split(';'))
            {
                int eq = entry.IndexOf('=');
                var action = eq < 0 ? null : actions.FirstOrDefault(a => a.Name == entry.Substring(0, eq));
                if (action == null) continue;
                action.ClearBindings();
                foreach (var code in entry.Substring(eq + 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    action.AddBinding(BindingSource.Parse(code));
            }
        }
    }
}
