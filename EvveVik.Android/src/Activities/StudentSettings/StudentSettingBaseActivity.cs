/*
 * Base for settings screens whose rows show a title and either a loading clock or a count. A
 * subclass sets its layout, then calls InitViews, SetListeners and SetListAdapter. SetListAdapter
 * binds the rows and starts CallGETAPI, and the subclass shows the result through
 * ProgressResponse. Row taps go to the subclass's ItemView_Click. The retry button hides both
 * panels and calls CallGETAPI again.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using EvveVik.Android.Adapters;
using EvveVik.Android.Adapters.ViewHolders;
using EvveVik.Entity.Common;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvveVik.Android.Activities.StudentSettings
{
    public abstract class StudentSettingBaseActivity : BaseActivity
    {
        public RecyclerView RecyclerView { get; set; }
        public LinearLayout Retry { get; set; }
        public LinearLayout Main { get; set; }
        public GenericAdapter<NameAndStringWithProgress, SettingViewHolder> Adapter { get; set; }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public abstract string GetScreenTitle();
        public abstract string GetScreenDescription();
        /// <summary>
        /// Calls the abstract GetScreenTitle and GetScreenDescription, so the content view must
        /// already be set and the subclass must be able to return both strings at this point.
        /// </summary>
        public virtual void InitViews()
        {
            FindViewById<TextView>(Resource.Id.toolbarTitle).Text = GetScreenTitle();
            FindViewById<TextView>(Resource.Id.text_description).Text = GetScreenDescription();

            RecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            RecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            DividerItemDecoration dividerItemDecoration = new DividerItemDecoration(this, DividerItemDecoration.Vertical);
           

            RecyclerView.AddItemDecoration(dividerItemDecoration);

            Retry = FindViewById<LinearLayout>(Resource.Id.ll_nodata);
            Main = FindViewById<LinearLayout>(Resource.Id.ll_mainContant);
        }
        public abstract void ItemView_Click(object sender, EventArgs e);
        public virtual void SetListeners()
        {
            FindViewById<LinearLayout>(Resource.Id.linBack).Click += delegate
            {
                // The back link goes through OnBackPressed so that subclass overrides, such as
                // setting a result, still run.
                this.OnBackPressed();
            };
            FindViewById<TextView>(Resource.Id.btn_retry).Click += delegate
            {
                Retry.Visibility = ViewStates.Gone;
                Main.Visibility = ViewStates.Gone;
                // The returned task is not awaited; the subclass shows the outcome itself.
                CallGETAPI();
            };
        }

        public void SetListAdapter(List<NameAndStringWithProgress> data)
        {
            Adapter = new GenericAdapter<NameAndStringWithProgress, SettingViewHolder>(data,
             (item, viewHolder, position) =>
             {
                 viewHolder.Title.Text = item.Field;

                 // When IsShowProgress is true the clock shows and the subtitle hides; when false
                 // the count shows in its place.
                 if (item.IsShowProgress)
                 {
                     viewHolder.ImgClock.Visibility = ViewStates.Visible;
                     viewHolder.SubTitle.Visibility = ViewStates.Gone;
                 }
                 else
                 {
                     viewHolder.ImgClock.Visibility = ViewStates.Gone;
                     viewHolder.SubTitle.Visibility = ViewStates.Visible;
                     viewHolder.SubTitle.Text = item.Count;
                 }

                 viewHolder.SubTitle.Text = item.Count;
                 // The row position is stored as the tag so a shared click handler can tell rows
                 // apart.
                 viewHolder.ItemView.Tag = position;
                 // Removing the handler before adding it keeps a recycled holder from firing
                 // ItemView_Click once for every bind.
                 viewHolder.ItemView.Click -= ItemView_Click;
                 viewHolder.ItemView.Click += ItemView_Click;
             }, Resource.Layout.list_item_setting);
            RecyclerView.SetAdapter(Adapter);
            // Loading starts only after the adapter is attached, so the response has rows to
            // update.
            CallGETAPI();

        }

        public abstract Task CallGETAPI();

        public abstract void ProgressResponse();
    }
}
