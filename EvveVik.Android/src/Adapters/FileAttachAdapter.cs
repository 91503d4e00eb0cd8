/*
 * Lists attached files as rows of the form "name (size)", each with a delete icon. The adapter
 * does not remove anything itself. Tapping an icon raises DeleteClick with the row position that
 * was stored on the icon, and any change to the list returned by GetData is left to the event's
 * subscriber.
 */
using System;
using System.Collections.Generic;

using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.App;
using Android.Util;
using EvveVik.Android.Models;

namespace EvveVik.Android.Adapters
{ 
    class FileAttachAdapter : RecyclerView.Adapter
    {
        readonly List<AttachmentFile> fileList;
        /// <summary>
        /// The int argument is the position stored on the tapped icon at bind time.
        /// </summary>
        public event EventHandler<int> DeleteClick;
        
        public FileAttachAdapter(List<AttachmentFile> _fileList)
        {
            fileList = _fileList;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                        .Inflate(Resource.Layout.fileviewlayout, parent, false);

            return new FileAttachHolder(itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            AttachmentFile item = fileList[position];
            FileAttachHolder holder = viewHolder as FileAttachHolder;

            // For example, name "a.pdf" and size "2 MB" give "a.pdf (2 MB)".
            holder.FileName.Text = item.FileName +" "+ "("+item.FileSize+")";
            // The position is stored under the item_position key, and Delete_Click reads it back
            // from the same key.
            holder.Delete.SetTag(Resource.Id.item_position, position);
            // Removing before adding keeps exactly one subscription on a recycled icon.
            holder.Delete.Click -= Delete_Click;
            holder.Delete.Click += Delete_Click;
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            // With no subscribers, a tap is ignored.
            if (DeleteClick != null)
            {
                int position = (int)((ImageView)sender).GetTag(Resource.Id.item_position);
                DeleteClick(this, position);
            }
        }
        public List<AttachmentFile> GetData()
        {
            return fileList;
        }

        public override int ItemCount
        {
            get
            {
                // A null list counts as zero rows.
                if (fileList != null)
                {
                    return fileList.Count;
                }
                return 0;
            }
        }
    }
        
    public class FileAttachHolder : RecyclerView.ViewHolder
    {
        public TextView FileName;
        public ImageView Delete;

        public FileAttachHolder(View itemView) : base(itemView)
        {
            FileName = itemView.FindViewById<TextView>(Resource.Id.file_name);
            Delete = itemView.FindViewById<ImageView>(Resource.Id.file_delete);
        }
    }
}
