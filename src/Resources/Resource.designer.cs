// Xamarin.Android's generated resource class: the ids of the app's layouts, views and strings.
namespace nordaBex
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int AciklamaText = 0x7f050000;
			public const int aramabutton = 0x7f050001;
			public const int aramatext = 0x7f050002;
			public const int btnGoToGoruntuleyBitti = 0x7f050003;
			public const int button_ayar_duzenle = 0x7f050004;
			public const int button_giris_ayar = 0x7f050005;
			public const int buttongiris = 0x7f050006;
			public const int cekofis = 0x7f050007;
			public const int editText_giris = 0x7f050008;
			public const int editText_xmlyol = 0x7f050009;
			public const int editTextmail = 0x7f05000a;
			public const int editTextparola = 0x7f05000b;
			public const int favoggle = 0x7f05000c;
			public const int Image = 0x7f05000d;
			public const int KalitePicker = 0x7f05000e;
			public const int ListView = 0x7f05000f;
			public const int Postera = 0x7f050010;
			public const int Text = 0x7f050011;
			public const int Text1 = 0x7f050012;
			public const int textViewgiris = 0x7f050013;
		}
		public partial class Layout
		{
			public const int ara = 0x7f030000;
			public const int ayargiris = 0x7f030001;
			public const int ayarlar = 0x7f030002;
			public const int Details = 0x7f030003;
			public const int Listele = 0x7f030004;
			public const int Skeleton_Template = 0x7f030005;
		}
		public partial class String
		{
			public const int Acilis_favori_yapildi = 0x7f040000;
			public const int Acilis_normal_yapildi = 0x7f040001;
			public const int empty = 0x7f040002;
			public const int error = 0x7f040003;
			public const int error1 = 0x7f040004;
			public const int favoritesNotAssigned = 0x7f040005;
			public const int filter_not_seen = 0x7f040006;
			public const int GuncellemeText = 0x7f040007;
			public const int Mail = 0x7f040008;
			public const int mailalreadyused = 0x7f040009;
			public const int mailandfavorierasingSucsess = 0x7f04000a;
			public const int mailandpassisempty = 0x7f04000b;
			public const int mailregisteredSucsess = 0x7f04000c;
			public const int notmember = 0x7f04000d;
			public const int OfisPortal = 0x7f04000e;
			public const int search_label = 0x7f04000f;
			public const int setting_entrance = 0x7f040010;
			public const int settings = 0x7f040011;
			public const int settingsApplied = 0x7f040012;
			public const int ttr42 = 0x7f040013;
			public const int ttr46 = 0x7f040014;
			public const int ttr47 = 0x7f040015;
			public const int ttr49 = 0x7f040016;
			public const int ttr50 = 0x7f040017;
			public const int ttr52 = 0x7f040018;
			public const int ttr53 = 0x7f040019;
			public const int ttr53_2 = 0x7f04001a;
			public const int ttr54 = 0x7f04001b;
			public const int ttr55 = 0x7f04001c;
			public const int ttr56 = 0x7f04001d;
			public const int ttr57 = 0x7f04001e;
			public const int ttr612 = 0x7f04001f;
			public const int ttr613 = 0x7f040020;
			public const int ttr641 = 0x7f040021;
			public const int ttr67 = 0x7f040022;
			public const int ttr68 = 0x7f040023;
			public const int ttr69 = 0x7f040024;
			public const int ttr70 = 0x7f040025;
			public const int ttr71 = 0x7f040026;
			public const int ttr813 = 0x7f040027;
			public const int wrong_password = 0x7f040028;
			public const int your_password_text = 0x7f040029;
		}
	}
}
