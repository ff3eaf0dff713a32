// Stand-in: one empty class for each Android or Java namespace that the app imports but does not use,
// so that its using directives resolve.
namespace Android.Runtime { public class JNIEnv { } }
namespace Android.Util { public class Log { } }
namespace Android.Graphics { public class Bitmap { } }
namespace Android.Views.Animations { public class Animation { } }
namespace Android.Accounts { public class AccountManager { } }
namespace Android.Media { public class MediaPlayer { } }
namespace Android.Telephony { public class TelephonyManager { } }
namespace Android.Preferences { public class PreferenceManager { } }
namespace Android.Webkit { public class WebView { } }
namespace Java.Sql { public class Timestamp { } }
