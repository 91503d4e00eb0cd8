// Stand-in for AndroidX.Lifecycle: ViewModel, AndroidViewModel, ViewModelProvider, ViewModelStore, Lifecycle (phone stand-in).
using System;
using System.Collections.Generic;
using Android.App;

namespace AndroidX.Lifecycle
{
    public abstract class ViewModel : Java.Lang.Object
    {
        /// <summary>Called when the owner of the store is destroyed for good.</summary>
        protected internal virtual void OnCleared()
        {
        }
    }

    public class AndroidViewModel : ViewModel
    {
        readonly Application application;

        public AndroidViewModel(Application application)
        {
            this.application = application;
        }

        public Application GetApplication() => application;
    }

    /// <summary>Keeps the view models of one owner (activity or fragment) by key.</summary>
    public class ViewModelStore : Java.Lang.Object
    {
        readonly Dictionary<string, ViewModel> models = new Dictionary<string, ViewModel>();

        internal ViewModel Get(string key) => models.TryGetValue(key, out var vm) ? vm : null;

        /// <summary>
        /// A model already under the key is overwritten without OnCleared, unlike AndroidX, whose
        /// put calls OnCleared on the model it replaces.
        /// </summary>
        internal void Put(string key, ViewModel vm) => models[key] = vm;

        public void Clear()
        {
            foreach (var vm in models.Values)
                vm.OnCleared();
            models.Clear();
        }
    }

    public interface IViewModelStoreOwner : Android.Runtime.IJavaObject
    {
        ViewModelStore ViewModelStore { get; }
    }

    public interface ILifecycleOwner : Android.Runtime.IJavaObject
    {
        Lifecycle Lifecycle { get; }
    }

    /// <summary>The lifecycle state of an activity or fragment.</summary>
    public class Lifecycle : Java.Lang.Object
    {
        public enum State { Destroyed, Initialized, Created, Started, Resumed }

        public State CurrentState { get; internal set; } = State.Initialized;

        internal void MoveTo(State state) => CurrentState = state;
    }

    public class ViewModelProvider : Java.Lang.Object
    {
        readonly ViewModelStore store;
        readonly IFactory factory;

        public ViewModelProvider(IViewModelStoreOwner owner)
            : this(owner, new AndroidViewModelFactory(StandInApplication()))
        {
        }

        public ViewModelProvider(IViewModelStoreOwner owner, IFactory factory)
        {
            store = owner.ViewModelStore;
            this.factory = factory;
        }

        public ViewModelProvider(ViewModelStore store, IFactory factory)
        {
            this.store = store;
            this.factory = factory;
        }

        static Application StandInApplication() => Android.App.Application.Context as Application;

        /// <summary>The owner's view model of that class, made by the factory the first time.</summary>
        public Java.Lang.Object Get(Java.Lang.Class modelClass)
        {
            var key = "androidx.lifecycle.ViewModelProvider.DefaultKey:" + modelClass.Name;
            var vm = store.Get(key);
            if (vm != null && modelClass.Type.IsInstanceOfType(vm))
                return vm;
            vm = (ViewModel)factory.Create(modelClass);
            store.Put(key, vm);
            return vm;
        }

        public interface IFactory : Android.Runtime.IJavaObject
        {
            Java.Lang.Object Create(Java.Lang.Class modelClass);
        }

        public class NewInstanceFactory : Java.Lang.Object, IFactory
        {
            public virtual Java.Lang.Object Create(Java.Lang.Class modelClass)
            {
                return (Java.Lang.Object)Activator.CreateInstance(modelClass.Type);
            }
        }

        /// <summary>Makes AndroidViewModels with the application, other view models with their parameterless constructor.</summary>
        public class AndroidViewModelFactory : NewInstanceFactory
        {
            readonly Application application;

            public AndroidViewModelFactory(Application application)
            {
                this.application = application;
            }

            public override Java.Lang.Object Create(Java.Lang.Class modelClass)
            {
                if (typeof(AndroidViewModel).IsAssignableFrom(modelClass.Type))
                    return (Java.Lang.Object)Activator.CreateInstance(modelClass.Type, application);
                return base.Create(modelClass);
            }
        }
    }
}
