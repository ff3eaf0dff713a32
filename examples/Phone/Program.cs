// The console phone: launches the app's MainLauncher activity on the stand-in device, shows the top
// activity's screen after each step and reads one command a line. Toasts and intents sent to other apps
// are printed by the device when they happen.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Host;
using Android.Views;
using Android.Widget;

const string Help = "commands: tap ID | type ID TEXT | row N | hold N [ITEM] | menu [ITEM] | pick ID N | back | quit";
Console.WriteLine(Help);
try
{
    // Launch clears the device, finds the assembly's activity marked MainLauncher and creates it,
    // so the first Show already has a screen.
    Device.Launch(typeof(nordaBex.SplashActivity).Assembly);
    // The stack empties once the last activity finishes, for example after back on the first
    // screen, which ends the session normally.
    while (Device.Top != null)
    {
        Show(Device.Top);
        Console.Write("> ");
        var line = Console.ReadLine();
        // ReadLine gives null at the end of input, so piped commands also end with exit code 0.
        if (line == null || line.Trim() == "quit")
            return 0;
        // The line splits into a verb and the rest, then the rest into a first word and the
        // remainder: "hold 2 Delete" gives rest "2 Delete", parts ["2", "Delete"] and number 2,
        // while "type editTextmail a b" keeps "a b" whole; a missing or non-numeric first word
        // gives number -1.
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1] : null;
        var parts = rest?.Split(' ', 2) ?? new string[0];
        var number = parts.Length > 0 && int.TryParse(parts[0], out var n) ? n : -1;
        // A case whose when-guard fails drops to default, so a bad id or row prints the help after
        // any message from Find.
        switch (words[0])
        {
            case "tap" when Find(rest) is View view:
                // Clicks go through Device.Run so that activities the handler starts are created
                // before the next Show.
                Device.Run(() => view.PerformClick());
                break;
            case "type" when Find(parts[0]) is TextView field:
                // Typing only sets Text outside Device.Run, so nothing reacts until a later
                // command reads it.
                field.Text = parts.Length > 1 ? parts[1] : "";
                break;
            case "row" when Device.Find<ListView>("ListView") is { Adapter: not null } list && number >= 0 && number < list.Adapter.Count:
                Device.Run(() => list.PerformItemClick(null, number, list.Adapter.GetItemId(number)));
                break;
            case "hold" when Device.Find<ListView>("ListView") is { Adapter: not null } list && number >= 0 && number < list.Adapter.Count:
                // Device.Hold long-presses the activity's first view registered for a context menu
                // and picks the item named by the remainder, if one is given.
                Offer(Device.Hold(number, parts.Length > 1 ? parts[1] : null), parts.Length > 1 ? parts[1] : null);
                break;
            case "menu":
                Offer(Device.Menu(rest), rest);
                break;
            case "pick" when parts.Length > 1 && Find(parts[0]) is Spinner spinner && int.TryParse(parts[1], out var position)
                             && position >= 0 && position < spinner.Adapter.Count:
                Device.Run(() => spinner.SetSelection(position));
                break;
            case "back":
                Device.Back();
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }
    Console.WriteLine("The app has closed.");
    return 0;
}
catch (Exception e)
{
    Console.WriteLine("The app stopped: " + e.Message);
    return 1;
}

View Find(string id)
{
    var view = id == null ? null : Device.Find<View>(id);
    if (view == null)
        Console.WriteLine("no view " + id + " on this screen");
    return view;
}

// Lists the titles when no title was given or none matched, so a successful pick prints nothing
// more.
void Offer(List<string> items, string picked)
{
    if (picked == null || !items.Contains(picked))
        Console.WriteLine("menu: " + string.Join(" | ", items));
}

void Show(Activity activity)
{
    Console.WriteLine($"=== {activity.GetType().Name} ===");
    if (activity.Window.DecorView != null)
        Print(activity, activity.Window.DecorView);
}

void Print(Activity activity, View view)
{
    // Views without android:id keep Id -1 and get an empty name; any other id must be in the
    // generated Resource class, or GetResourceEntryName throws.
    var name = view.Id == -1 ? "" : activity.Resources.GetResourceEntryName(view.Id);
    // Case order matters: CheckBox derives from TextView, and ListView and Spinner derive from
    // ViewGroup, so each must come before the broader case.
    switch (view)
    {
        case ListView { Adapter: not null } list:
            for (int i = 0; i < list.Adapter.Count; i++)
                Console.WriteLine($"  row {i}: " + string.Join(" | ", Texts(list.Adapter.GetView(i, null, list))));
            break;
        case Spinner spinner:
            for (int i = 0; i < spinner.Adapter.Count; i++)
                Console.WriteLine($"  {name} {i}: {spinner.GetItemAtPosition(i)}" + (i == spinner.SelectedItemPosition ? "  (picked)" : ""));
            break;
        case CheckBox box:
            Console.WriteLine($"  {name}: [{(box.Checked ? "x" : " ")}] {box.Text}");
            break;
        case TextView text:
            Console.WriteLine($"  {name}: {text.Text}");
            break;
        case ImageView image:
            Console.WriteLine($"  {name}: ({(image.Drawable == null ? "no image" : "image")})");
            break;
        case ViewGroup group:
            for (int i = 0; i < group.ChildCount; i++)
                Print(activity, group.GetChildAt(i));
            break;
    }
}

IEnumerable<string> Texts(View view) => view is TextView text ? new[] { text.Text }
    : view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Texts(group.GetChildAt(i))) : new string[0];
