// Stand-in for Android.Content.Intent: the activity to start or the action to hand to another app, with extras (phone stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x00008000,
        ClearTop = 0x04000000,
        NewTask = 0x10000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ExtraEmail = "android.intent.extra.EMAIL";

        Bundle extras;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// The context is ignored; only the activity class is kept.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        Intent(Intent other)
        {
            Action = other.Action;
            Data = other.Data;
            Type = other.Type;
            ComponentType = other.ComponentType;
            Flags = other.Flags;
        }

        /// <summary>The activity class this intent names, if any.</summary>
        public Type ComponentType { get; set; }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        /// <summary>A copy of the extras, or null while none was put (as on the phone).</summary>
        public Bundle Extras => extras == null ? null : new Bundle(extras);

        Bundle Store => extras ??= new Bundle();

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        /// <summary>
        /// Android's SetData also clears a type set before; this keeps it.
        /// </summary>
        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        /// <summary>
        /// Android's SetType also clears data set before; this keeps it.
        /// </summary>
        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value) { Store.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { Store.PutInt(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Store.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Store.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { Store.PutParcelable(name, value); return this; }
        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value) { Store.PutParcelableArrayList(name, value); return this; }

        public string GetStringExtra(string name) => extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(name, defaultValue);
        public Java.Lang.Object GetParcelableExtra(string name) => extras?.GetParcelable(name);
        public System.Collections.IList GetParcelableArrayListExtra(string name) => extras?.GetParcelableArrayList(name);

        /// <summary>
        /// A copy of this intent as the receiving activity sees it: parcelables are written to a parcel and rebuilt
        /// through their CREATOR, as when the intent crosses to another activity.
        /// </summary>
        public Intent Deliver()
        {
            var copy = new Intent(this);
            if (extras != null)
                copy.extras = MarshalBundle(extras);
            return copy;
        }

        static Bundle MarshalBundle(Bundle source)
        {
            var result = new Bundle();
            foreach (var pair in source.Entries.ToList())
            {
                object value = pair.Value;
                if (value is Bundle b)
                    value = MarshalBundle(b);
                else if (value is IParcelable p)
                    value = Parcel.Marshal(p);
                else if (value is List<IParcelable> list)
                    value = list.Select(Parcel.Marshal).ToList();
                result.PutRaw(pair.Key, value);
            }
            return result;
        }

        /// <summary>The extras as text, e.g. {android.intent.extra.EMAIL=[a@b.c]}.</summary>
        public string ExtrasText()
        {
            if (extras == null || extras.IsEmpty)
                return "{}";
            return "{" + string.Join(", ", extras.Entries.Select(p => p.Key + "=" + Show(p.Value))) + "}";
        }

        static string Show(object value)
        {
            if (value is System.Collections.IEnumerable list && !(value is string))
                return "[" + string.Join(", ", list.Cast<object>()) + "]";
            return value?.ToString() ?? "null";
        }

        /// <summary>
        /// Unlike Android's text, this leaves out the flags and the has-extras mark.
        /// </summary>
        public override string ToString() => "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "") + (ComponentType != null ? "cmp=" + ComponentType.FullName + " " : "") + "}";
    }
}
