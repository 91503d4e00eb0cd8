// Stand-in machinery: layout inflation from Resources/layout/<name>.xml and menus from Resources/menu/<name>.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static class Inflater
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private static readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type>();
        private static Assembly indexedApp;
        private static readonly Dictionary<string, XDocument> documents = new Dictionary<string, XDocument>();

        /// <summary>Builds the views of a layout; with attach, adds them to root and returns root, else returns the layout's top view.</summary>
        public static View Inflate(Context context, int layoutId, ViewGroup root, bool attach)
        {
            var doc = Load("layout", layoutId);
            var top = doc.Root;
            if (top.Name.LocalName == "merge")
            {
                // Only a null root is refused here; Android also throws InflateException for
                // <merge> when attach is false.
                if (root == null) throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(context, top, root);
                return root;
            }
            var view = Create(context, top, root);
            if (attach && root != null)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>Adds the items of Resources/menu/&lt;name&gt;.xml (with ids and titles) to a menu.</summary>
        public static void InflateMenu(int menuId, IMenu menu)
        {
            // Items nested in a submenu are added flat to this menu; Android builds a SubMenu for
            // them.
            foreach (var item in Load("menu", menuId).Root.Descendants().Where(e => e.Name.LocalName == "item"))
            {
                var added = menu.Add(0, ResourceId(item.Attribute(AndroidNs + "id")?.Value), 0, new Java.Lang.String(Text(item.Attribute(AndroidNs + "title")?.Value)));
                if (item.Attribute(AndroidNs + "checked")?.Value == "true") added.SetChecked(true);
                if (item.Attribute(AndroidNs + "visible")?.Value == "false") added.SetVisible(false);
            }
        }

        private static XDocument Load(string kind, int id)
        {
            string path = Device.Registry.FileOf(kind, id) ?? throw new Android.Content.Res.Resources.NotFoundException(kind + " resource ID #0x" + id.ToString("x"));
            lock (documents)
            {
                if (!documents.TryGetValue(path, out var doc))
                    documents[path] = doc = XDocument.Load(path);
                return doc;
            }
        }

        /// <summary>A view for one element (its own type, id, text, hint, visibility, checked, tag, menu) with its children.</summary>
        private static View Create(Context context, XElement element, ViewGroup parent)
        {
            string name = element.Name.LocalName;
            if (name == "view") name = element.Attribute("class")?.Value ?? name;
            var attrs = new AttributeSet();
            foreach (var a in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
                attrs.Add((a.Name.Namespace == XNamespace.None ? "" : (a.Name.Namespace == AndroidNs ? "android:" : "app:")) + a.Name.LocalName, a.Value);
            var created = New(ViewType(name, element.HasElements), context, attrs);
            ApplyAttributes(created, element, parent, false);
            if (created is ViewGroup group) AddChildren(context, element, group);
            return created;
        }

        private static void AddChildren(Context context, XElement element, ViewGroup group)
        {
            foreach (var child in element.Elements())
            {
                // <requestFocus> is skipped; Android gives focus to the enclosing view.
                if (child.Name.LocalName == "requestFocus") continue;
                if (child.Name.LocalName == "include")
                {
                    // <include layout="@layout/x">: a <merge> adds its views here; else the layout's top view, with the include's id, visibility and size.
                    var included = Load("layout", ResourceId(child.Attribute("layout")?.Value)).Root;
                    if (included.Name.LocalName == "merge") { AddChildren(context, included, group); continue; }
                    var view = Create(context, included, group);
                    ApplyAttributes(view, child, group, true);
                    group.AddView(view);
                    continue;
                }
                group.AddView(Create(context, child, group));
            }
        }

        private static View New(Type type, Context context, IAttributeSet attrs)
        {
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (withAttrs != null) return (View)withAttrs.Invoke(new object[] { context, attrs });
            var plain = type.GetConstructor(new[] { typeof(Context) });
            if (plain != null) return (View)plain.Invoke(new object[] { context });
            return typeof(ViewGroup).IsAssignableFrom(type) ? new ViewGroup(context) : new View(context);
        }

        private static void ApplyAttributes(View view, XElement element, ViewGroup parent, bool include)
        {
            string Attr(string n) => element.Attribute(AndroidNs + n)?.Value;
            if (Attr("id") is string id) view.Id = ResourceId(id);
            if (Attr("visibility") is string visibility)
                view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (Attr("text") is string text) SetString(view, "Text", Text(text));
            if (Attr("hint") is string hint) SetString(view, "Hint", Text(hint));
            if (Attr("tag") is string tag) view.Tag = new Java.Lang.String(Text(tag));
            if (Attr("imeOptions") is string ime && view is TextView field && Enum.TryParse<Android.Views.InputMethods.ImeAction>(ime.Replace("action", ""), true, out var action))
                field.ImeOptions = action;
            if (Attr("checked") == "true" && view is CompoundButton button) button.Checked = true;
            if (Attr("orientation") is string orientation && view is LinearLayout linear)
                linear.Orientation = orientation == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            var menu = element.Attributes().FirstOrDefault(a => a.Name.LocalName == "menu" && a.Name.Namespace != AndroidNs);
            if (menu != null && view.GetType().GetProperty("Menu")?.GetValue(view) is IMenu viewMenu) InflateMenu(ResourceId(menu.Value), viewMenu);
            if (parent != null && !include)
            {
                var lp = parent.MakeLayoutParams();
                lp.Width = Dimension(Attr("layout_width"));
                lp.Height = Dimension(Attr("layout_height"));
                view.LayoutParameters = lp;
            }
            else if (include && view.LayoutParameters != null)
            {
                if (Attr("layout_width") != null) view.LayoutParameters.Width = Dimension(Attr("layout_width"));
                if (Attr("layout_height") != null) view.LayoutParameters.Height = Dimension(Attr("layout_height"));
            }
        }

        private static void SetString(View view, string property, string value)
        {
            if (view is TextView t)
            {
                if (property == "Text") t.Text = value; else t.Hint = value;
                return;
            }
            var p = view.GetType().GetProperty(property, typeof(string));
            if (p != null && p.CanWrite) p.SetValue(view, value);
        }

        private static int Dimension(string value)
        {
            // A missing size gives wrap_content here, where Android throws for a missing
            // layout_width or layout_height.
            if (value == null || value == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (value == "match_parent" || value == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            // Units are dropped without scaling: "16dp" gives 16 pixels, where Android multiplies
            // dp by the screen density.
            var digits = new string(value.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
            return double.TryParse(digits, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? (int)d : 0;
        }

        /// <summary>"@+id/name", "@id/name", "@layout/name"... → the app's resource number; 0 when unknown.</summary>
        private static int ResourceId(string reference)
        {
            if (string.IsNullOrEmpty(reference) || !reference.StartsWith("@") || reference.StartsWith("@android:")) return 0;
            var slash = reference.IndexOf('/');
            if (slash < 0) return 0;
            string kind = reference.Substring(1, slash - 1).TrimStart('+');
            return Device.Registry.IdOf(kind, reference.Substring(slash + 1));
        }

        /// <summary>A literal text, or the value of @string/name.</summary>
        private static string Text(string value) => Device.Registry.ResolveText(value);

        /// <summary>The view class of an element: short Android names, then Java or C# full names matched without case; unknown → plain ViewGroup or View.</summary>
        public static Type ViewType(string elementName, bool hasChildren)
        {
            lock (viewTypes)
            {
                if (viewTypes.Count == 0 || indexedApp != Device.AppAssembly) IndexViewTypes();
                string key = elementName.ToLowerInvariant();
                var candidates = key.Contains('.')
                    ? new[] { key, key.StartsWith("com.") ? key.Substring(4) : key }
                    : new[] { "android.widget." + key, "android.views." + key, "android.webkit." + key };
                foreach (var c in candidates)
                    if (viewTypes.TryGetValue(c, out var type)) return type;
                // An unknown element name gives a plain ViewGroup or View here; Android throws
                // InflateException.
                return hasChildren ? typeof(ViewGroup) : typeof(View);
            }
        }

        private static void IndexViewTypes()
        {
            // Each boot loads the app afresh: its own copy is indexed last, so its view classes are the ones made.
            viewTypes.Clear();
            indexedApp = Device.AppAssembly;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a == indexedApp))
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                {
                    if (!typeof(View).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericTypeDefinition) continue;
                    viewTypes[t.FullName.Replace('+', '.').ToLowerInvariant()] = t;
                    if (t.GetCustomAttribute<Android.Runtime.RegisterAttribute>() is Android.Runtime.RegisterAttribute r)
                        viewTypes[r.Name.Replace('/', '.').ToLowerInvariant()] = t;
                }
            }
        }
    }
}
