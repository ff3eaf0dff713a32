using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using UrlImageViewHelper;


namespace nordaBex
{
	// the genereal adapter class which is responsible for displaying the informations of the items which are stored in the items list.
    // Skeleton_template.xml is the template file for the listing item.
	class HomeScreenAdapter : BaseAdapter<Portallar> 
	{
		List<Portallar> items;
		Activity context;
		public HomeScreenAdapter(Activity context, List<Portallar> items) : base()
		{

			this.context = context;
			this.items = items;
		}
		/// <summary>
		/// The id is just the position, so ids change if the list is reordered.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}
		public override Portallar this[int position]
		{
			get { return items[position]; }
		}
		public override int Count
		{
			get { return items.Count; }
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			Portallar item = items[position];
			View view = convertView;
			// Rows are recycled: a layout is inflated only when convertView is null, and every
			// field below is overwritten so a reused row never keeps data from its previous item.
			if (view == null) view = context.LayoutInflater.Inflate(Resource.Layout.Skeleton_Template, null);
			view.FindViewById<TextView>(Resource.Id.Text).Text = item.Baslik;
			view.FindViewById<TextView>(Resource.Id.Text1).Text = item.Aciklama;
			view.FindViewById<ImageView>(Resource.Id.Image).SetUrlDrawable(item.Resim);

			return view;
		}
	}
}
