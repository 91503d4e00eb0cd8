/*
 * Shows one channel's notification settings as a switch list and saves each switch change.
 * NewInstance packs the channel type and the settings into the fragment arguments as parcelable
 * wrappers. OnViewCreated unwraps them into notifyList and hands that list to
 * NotifySettingsAdapter, passing this fragment as the INotifySettings callback. The adapter
 * reports toggles through SettingsChange, which updates the matching entry and writes it to the
 * local database under the district base school code or the current school code.
 */
using Android.App;
using Android.OS;
using Android.Views;
using EvveVik.Android.Adapters;
using EvveVik.Android.Classes;
using EvveVik.Android.Common;
using EvveVik.Android.Models.Parcelables;
using EvveVik.Android.ViewModels;
using EvveVik.Entity;
using EvveVik.Utility.DataAccess;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvveVik.Android.Fragments.Notify
{
    public class NotifySettingFragment : BaseFragment, INotifySettings
    {
        public const string TYPE = "type";
        public const string DATA_LIST = "List";
        private NotifyViewModel viewModel;
        private string type;
        private int tabType;
        private RecyclerView recyclerView;
        List<NotifySettingsResponse> notifyList;
        /// <summary>
        /// The settings travel in the arguments bundle rather than a field because Android restores
        /// fragment arguments when it recreates the fragment.
        /// </summary>
        public static NotifySettingFragment NewInstance(string type, List<NotifySettingsResponse> list)
        {
            NotifySettingFragment notifySettingFragment = new NotifySettingFragment();
            Bundle bundle = new Bundle();
            bundle.PutString(TYPE, type);
            bundle.PutParcelableArrayList(DATA_LIST, GetParcebleList(list));
            notifySettingFragment.Arguments = bundle;
            return notifySettingFragment;
        }

        /// <summary>
        /// Wraps each response so the bundle can hold the list; GetArguments unwraps them in the
        /// same order.
        /// </summary>
        private static List<IParcelable> GetParcebleList(List<NotifySettingsResponse> list)
        {
            List<IParcelable> parcebleList = new List<IParcelable>();
            foreach (var item in list)
            {
                parcebleList.Add(new NotifySettingsParceble { NotifySetting = item });
            }
            return parcebleList;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_notify_settings, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            viewModel = new ViewModelProvider(this, 
                new ViewModelProvider.AndroidViewModelFactory(RequireActivity().Application)).Get(Java.Lang.Class.FromType(typeof(NotifyViewModel))) as NotifyViewModel;
            // GetArguments has to run before InitView, because InitView reads notifyList to find
            // header rows and build the adapter.
            GetArguments();
            InitView(view);
        }

        private void InitView(View view)
        {
            recyclerView = view.FindViewById<RecyclerView>(Resource.Id.notifySettingsRv);
            recyclerView.SetLayoutManager(new LinearLayoutManager(RequireActivity()));
            // The header rows are the ones the page adapter added without a recipient type.
            int[] initList = Enumerable.Range(0, notifyList.Count).Where(i => string.IsNullOrEmpty(notifyList[i].RecipientType)).ToArray();
            NotifySettingsAdapter notifySettingsAdapter = new NotifySettingsAdapter(RequireActivity(),
                notifyList, initList, this);
            recyclerView.SetAdapter(notifySettingsAdapter);
        }
        private void GetArguments()
        {
            if (Arguments != null)
            {
                type = Arguments.GetString(TYPE);
                if (string.Equals(type, RequireActivity().Resources.GetString(Resource.String.sms), StringComparison.OrdinalIgnoreCase))
                {
                    tabType = 1;
                }
                else if (string.Equals(type, RequireActivity().Resources.GetString(Resource.String.email), StringComparison.OrdinalIgnoreCase))
                {
                    tabType = 2;
                }
                else
                {
                    tabType = 3;
                }
                var list = Arguments.GetParcelableArrayList(DATA_LIST);
                notifyList = new List<NotifySettingsResponse>();
                // The cast relies on every element having been added by GetParcebleList through
                // NewInstance.
                foreach (NotifySettingsParceble item in list)
                {
                    notifyList.Add(item.NotifySetting);
                }
            }
        }

        /// <summary>
        /// The adapter's switch callback. The first entry with the given ID is set to 'Y' or 'N'
        /// and then persisted, under 'baseSchoolCode' in district mode and under the current school
        /// code otherwise. Any failure, including an ID with no matching entry, is only logged.
        /// </summary>
        public void SettingsChange(int itemID, bool switchState)
        {
            try
            {
                NotifySettingsResponse notifySettingsResponse = notifyList.FirstOrDefault(x => x.ID == itemID);
                notifySettingsResponse.SendNotification = switchState ? "Y" : "N";
                EvveVikDBBL evveVikDBBL = new EvveVikDBBL();
                if (UserDetails.GetItem("DistrictNotify",false))
                {
                   evveVikDBBL.UpdateDistrictNotifySettings(notifySettingsResponse, UserDetails.GetItem("baseSchoolCode"));
                }
                else
                {
                 evveVikDBBL.UpdateNotifySettings(notifySettingsResponse, UserDetails.GetSchoolCode());
                }

            }
            catch (Exception ex)
            {
                Utils.LogException(RequireActivity(), ex);
            }
        }
        /// <summary>
        /// INotifySettings callback that shows the message in an alert titled 'Warning'.
        /// </summary>
        public void ShowNotificationSettingsAlert(string message)
        {
            Utils.AlertMessageWithTitle(RequireActivity(), "Warning", message);
        }
    }
}
