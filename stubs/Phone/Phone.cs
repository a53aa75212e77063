// Stand-in for the phone and its Xamarin.Forms platform: no Android, iOS, UWP or desktop platform
// can be had here. It draws nothing; it prints the top page as text and takes typed commands
// (tap, type, pick) from standard input, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public class Phone : IPlatformServices, ISystemResourcesProvider, INavigation
    {
        // Timer callbacks and commands run one at a time under this lock, as on a main thread.
        public static readonly object Gate = new object();

        readonly List<Page> Stack = new List<Page>();
        readonly TextWriter Out;

        Phone(TextWriter TmpOut)
        {
            Out = TmpOut;
        }

        public Page Top => Stack[Stack.Count - 1];

        public static void Main()
        {
            var ThePhone = Start(Console.Out);
            string Line;
            while ((Line = Console.ReadLine()) != null)
            {
                ThePhone.Command(Line);
            }
        }

        /// <summary>
        /// Makes the app as a platform does and shows its main page.
        /// </summary>
        public static Phone Start(TextWriter TmpOut)
        {
            lock (Gate)
            {
                var ThePhone = new Phone(TmpOut);
                Device.PlatformServices = ThePhone;
                DependencyService.RegisterSingleton<ISystemResourcesProvider>(ThePhone);
                MessagingCenter.Subscribe<Page, AlertArguments>(ThePhone, Page.AlertSignalName, ThePhone.Alert);

                var TheApp = new Prep.App();
                TheApp.NavigationProxy.Inner = ThePhone;
                ThePhone.Show(TheApp.MainPage);
                ThePhone.Print();
                return ThePhone;
            }
        }

        public void Command(string Line)
        {
            lock (Gate)
            {
                Out.WriteLine("> " + Line);
                var Words = Line.Split(' ', 2);
                var Rest = Words.Length > 1 ? Words[1] : "";
                var NameAndValue = Rest.Split(' ', 2);
                var Value = NameAndValue.Length > 1 ? NameAndValue[1] : "";
                if (Words[0] == "tap" && Find<Button>(Rest) is Button TheButton)
                {
                    TheButton.SendClicked();
                }
                else if (Words[0] == "type" && Find<Entry>(NameAndValue[0]) is Entry TheEntry)
                {
                    TheEntry.Text = Value;
                }
                else if (Words[0] == "pick" && Find<Picker>(NameAndValue[0]) is Picker ThePicker)
                {
                    ThePicker.SelectedIndex = int.Parse(Value);
                }
                else
                {
                    Out.WriteLine("nothing on this page for: " + Line);
                }
                Print();
            }
        }

        T Find<T>(string NameOrText) where T : View
        {
            return Views(Top).OfType<T>().FirstOrDefault(v => Name(v) == NameOrText || (v as Button)?.Text == NameOrText);
        }

        /// <summary>
        /// The visible views under Parent, in the order the page lays them out.
        /// </summary>
        IEnumerable<View> Views(Element Parent)
        {
            foreach (var Child in Parent.LogicalChildren.OfType<View>().Where(v => v.IsVisible))
            {
                yield return Child;
                foreach (var Inner in Views(Child))
                {
                    yield return Inner;
                }
            }
        }

        // x:Name gives the page a field that holds the view.
        string Name(View TheView)
        {
            return Top.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .FirstOrDefault(f => f.GetValue(Top) == TheView)?.Name ?? "";
        }

        static string ColorName(Color TheColor)
        {
            return typeof(Color).GetFields(BindingFlags.Static | BindingFlags.Public)
                .FirstOrDefault(f => f.FieldType == typeof(Color) && f.GetValue(null).Equals(TheColor))?.Name ?? TheColor.ToHex();
        }

        public void Print()
        {
            Out.WriteLine("[" + Top.GetType().Name + "]");
            foreach (var TheView in Views(Top))
            {
                var Disabled = TheView.IsEnabled ? "" : " (disabled)";
                switch (TheView)
                {
                    case Label TheLabel:
                        var Background = TheLabel.BackgroundColor == Color.Default ? "" : " on " + ColorName(TheLabel.BackgroundColor);
                        Out.WriteLine("  Label (" + TheLabel.FontSize + Background + ") " + TheLabel.Text);
                        break;
                    case Entry TheEntry:
                        Out.WriteLine("  Entry " + Name(TheEntry) + ": " + TheEntry.Text + Disabled);
                        break;
                    case Picker ThePicker:
                        Out.WriteLine("  Picker " + Name(ThePicker) + ": " + ThePicker.SelectedItem);
                        break;
                    case Button TheButton:
                        var Image = (TheButton.ImageSource as FileImageSource)?.File;
                        Out.WriteLine("  Button " + (string.IsNullOrEmpty(TheButton.Text) ? Name(TheButton) : TheButton.Text)
                            + (Image == null ? "" : " [" + Image + "]") + Disabled);
                        break;
                    case Image TheImage:
                        Out.WriteLine("  Image [" + (TheImage.Source as FileImageSource)?.File + "]");
                        break;
                }
            }
        }

        /// <summary>
        /// In this stub the alert is only printed and answered false at once, where a platform
        /// shows a dialog and waits for a tap; alerts from pages not on the stack are dropped.
        /// </summary>
        void Alert(Page Sender, AlertArguments Arguments)
        {
            if (!Stack.Contains(Sender)) return;
            Out.WriteLine("ALERT " + Arguments.Title + ": " + Arguments.Message);
            // The app's alerts have one button, their cancel button, which answers false.
            Arguments.SetResult(false);
        }

        void Show(Page ThePage)
        {
            if (Stack.Count > 0) Top.SendDisappearing();
            Stack.Add(ThePage);
            ThePage.IsPlatformEnabled = true;
            ThePage.SendAppearing();
        }

        // INavigation: the modal stack over the main page.
        public IReadOnlyList<Page> ModalStack => Stack.Skip(1).ToList();
        public IReadOnlyList<Page> NavigationStack => new List<Page>();
        public Task PushModalAsync(Page ThePage) => PushModalAsync(ThePage, true);
        public Task PushModalAsync(Page ThePage, bool Animated)
        {
            Show(ThePage);
            return Task.CompletedTask;
        }
        public Task<Page> PopModalAsync() => PopModalAsync(true);
        /// <summary>
        /// The Animated flag is ignored here: the page comes off at once and the task is already
        /// complete, where a platform may animate first.
        /// </summary>
        public Task<Page> PopModalAsync(bool Animated)
        {
            var ThePage = Top;
            ThePage.SendDisappearing();
            Stack.Remove(ThePage);
            Top.SendAppearing();
            return Task.FromResult(ThePage);
        }
        public void InsertPageBefore(Page ThePage, Page Before) => throw new NotSupportedException();
        public Task<Page> PopAsync() => throw new NotSupportedException();
        public Task<Page> PopAsync(bool Animated) => throw new NotSupportedException();
        public Task PopToRootAsync() => throw new NotSupportedException();
        public Task PopToRootAsync(bool Animated) => throw new NotSupportedException();
        public Task PushAsync(Page ThePage) => throw new NotSupportedException();
        public Task PushAsync(Page ThePage, bool Animated) => throw new NotSupportedException();
        public void RemovePage(Page ThePage) => throw new NotSupportedException();

        // IPlatformServices
        public string RuntimePlatform => "Phone";
        public bool IsInvokeRequired => false;
        /// <summary>
        /// Runs the action at once on the calling thread, where a platform queues it for its main
        /// thread to run later.
        /// </summary>
        public void BeginInvokeOnMainThread(Action TheAction) => TheAction();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// Calls Callback at each Interval, in real time, until it returns false.
        /// </summary>
        public void StartTimer(TimeSpan Interval, Func<bool> Callback)
        {
            // Unlike a platform, which runs timer callbacks on its main thread, this stub runs
            // each callback on a background thread and uses Gate to keep it from overlapping with
            // typed commands.
            new Thread(() =>
            {
                var Again = true;
                while (Again)
                {
                    Thread.Sleep(Interval);
                    lock (Gate) Again = Callback();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Every NamedSize gives 14 in this stub, whatever the element, where a platform gives each
        /// named size its own value.
        /// </summary>
        public double GetNamedSize(NamedSize Size, Type TargetElementType, bool UseOldSizes) => 14;
        public Color GetNamedColor(string Name) => Color.Default;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        public SizeRequest GetNativeSize(VisualElement View, double WidthConstraint, double HeightConstraint) => new SizeRequest();
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string Input) => throw new NotSupportedException();
        public string GetMD5Hash(string Input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri TheUri, CancellationToken Token) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri TheUri) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();

        // ISystemResourcesProvider
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
