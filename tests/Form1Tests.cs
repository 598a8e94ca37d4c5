/*
 * Tests drive Form1 by finding its controls by name and clicking its buttons, and check which tab
 * page is selected. A few tests also call the form's public handlers directly. Each test gets its
 * own temporary folder, named in WINSPOOL_DIR before the window is built. Restart replaces the
 * window on that same folder, so a second window shows what the first one left there, such as
 * printers.txt or a new port. ClickClosingMessages is used wherever a step should refuse input
 * with exactly one message.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using NUnit.Framework;

namespace LanneVan.Tests
{
    /// <summary>
    /// Each test starts the window as the program does, on a spooler stand-in whose folder is new
    /// and empty, and works it through its buttons and choices.
    /// </summary>
    [TestFixture]
    public class Form1Tests
    {
        /// <summary>
        /// The model the window must preselect. Several status texts are expected to contain it.
        /// </summary>
        private const String Model = "norrifen iFP-X";
        private String SpoolerDir;
        private Form1 Window;

        [SetUp]
        public void StartOnEmptySpooler()
        {
            // "N" formats the GUID as 32 hex digits without hyphens, so no test sees files left by
            // another test or an earlier run.
            SpoolerDir = Path.Combine(Path.GetTempPath(), "LanneVanSpooler" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SpoolerDir);
            // Set before Start builds the window. PortThatTheSpoolerCannotKeepGivesAMessage points
            // it at a folder that does not exist after the window is open.
            Environment.SetEnvironmentVariable("WINSPOOL_DIR", SpoolerDir);
            Window = Start();
        }

        [TearDown]
        public void CloseAndRemoveSpooler()
        {
            // Disposes whichever window is current after any Restart. Disposing one already closed
            // by CancelButton does no harm.
            Window.Dispose();
            // Recursive, so files written during the test, such as printers.txt, go with the
            // folder.
            Directory.Delete(SpoolerDir, true);
        }

        private static Form1 Start()
        {
            Form1 return_Window = new Form1();
            return_Window.Show();
            // Lets the Load work and queued messages run before a test reads any control.
            Application.DoEvents();
            return return_Window;
        }

        private void Restart()
        {
            // Only one Form1 stays open, which ClickClosingMessages relies on when it skips
            // Window.
            Window.Dispose();
            Window = Start();
        }

        private T Find<T>(String param_Name) where T : Control
        {
            // Searches nested containers as well. It throws if no control has the name, because
            // [0] is out of range, or if the control is of another type.
            return (T)Window.Controls.Find(param_Name, true)[0];
        }

        private void Click(String param_ButtonName)
        {
            Find<Button>(param_ButtonName).PerformClick();
            // Runs work that the click queued before the caller checks the page or texts.
            Application.DoEvents();
        }

        private String Page()
        {
            // Uses the tab's Name rather than its Text, so the result stays the same after the
            // language changes.
            return Find<TabControl>("MenuTabControl").SelectedTab.Name;
        }

        private void ChooseAndNext(String param_RadioButtonName)
        {
            // Checking one radio button unchecks the others in its container, so this picks
            // exactly one option.
            Find<RadioButton>(param_RadioButtonName).Checked = true;
            Click("NextButton");
        }

        private void InstallAndAddPrinter(String param_Port)
        {
            ChooseAndNext("InstallAndAddPrinterRadioButton");
            Find<ComboBox>("PortComboBox").SelectedItem = param_Port;
            Click("NextButton");
        }

        private void EnterAddress(String param_Octet4)
        {
            ChooseAndNext("InstallAndAddPrinterRadioButton");
            // Reaches the IP page through the port page, which takes two Next clicks from Welcome.
            // The octets give 127.0.0.x; with 9 the host name box shows 127_0_0_9.
            ChooseAndNext("NewPortRadioButton");
            Find<TextBox>("IPTextBox1").Text = "127";
            Find<TextBox>("IPTextBox2").Text = "0";
            Find<TextBox>("IPTextBox3").Text = "0";
            Find<TextBox>("IPTextBox4").Text = param_Octet4;
        }

        /// <summary>
        /// Clicks the button, closes each message box that the click opens, and counts them.
        /// </summary>
        private int ClickClosingMessages(String param_ButtonName)
        {
            int return_Closed = 0;
            // A Windows Forms timer ticks on the UI thread, so it still fires while a modal box
            // opened by the click pumps messages.
            Timer Closer = new Timer();
            Closer.Interval = 100;
            Closer.Tick += delegate
            {
                // Each tick closes at most one open form other than Window and counts it. The
                // break leaves the loop right after Close, because closing changes OpenForms.
                foreach (Form Open in Application.OpenForms)
                {
                    if (Open != Window)
                    {
                        Open.Close();
                        return_Closed++;
                        break;
                    }
                }
            };
            Closer.Start();
            Click(param_ButtonName);
            // Stops the timer once the click returns, so later steps are not closed or counted.
            Closer.Dispose();
            return return_Closed;
        }

        [Test]
        public void StartShowsTheProductsModelWithTheInstallOptions()
        {
            Assert.AreEqual("WelcomeTabPage", Page());
            Assert.AreEqual(Model, Find<ComboBox>("ModelComboBox").SelectedItem);
            Assert.AreEqual("Not installed", Find<Label>("InstalledDriverVerNumLabel").Text);
            Control Options = Find<Control>("InstallTableLayoutPanel");
            Assert.IsTrue(Options.Visible);
            // The options must fit inside their parent rather than run past its bottom edge.
            Assert.LessOrEqual(Options.Bottom, Options.Parent.ClientSize.Height);
            Assert.AreEqual("Install", Find<Button>("NextButton").Text);
            Assert.IsTrue(Find<Button>("NextButton").Enabled);
            Assert.IsTrue(Find<Button>("AboutButton").Enabled);
            Assert.IsFalse(Find<Button>("BackButton").Enabled);
        }

        [Test]
        public void DraggingTheCaptionMovesTheWindow()
        {
            Point Before = Window.Location;
            // Down at (10,5), then a move to (14,7), shifts the window by (4,2). After mouse up,
            // the move to (40,40) with no button must not shift it any further.
            Window.UI_FormMouseDownHandler(new MouseEventArgs(MouseButtons.Left, 1, 10, 5, 0));
            Window.UI_FormMouseMoveHandler(new MouseEventArgs(MouseButtons.Left, 0, 14, 7, 0));
            Window.UI_FormMouseUpHandler();
            Window.UI_FormMouseMoveHandler(new MouseEventArgs(MouseButtons.None, 0, 40, 40, 0));
            Assert.AreEqual(new Point(Before.X + 4, Before.Y + 2), Window.Location);
        }

        [Test]
        public void ChoosingTheModelAgainKeepsTheCheckedOptionOnNext()
        {
            Find<RadioButton>("UnInstallRadioButton").Checked = true;
            ComboBox Models = Find<ComboBox>("ModelComboBox");
            // Clearing and then reselecting the model must not hide the checked option or the
            // matching Next text.
            Models.SelectedIndex = -1;
            Models.SelectedIndex = 0;
            Assert.IsFalse(Find<Label>("ModelCheckingLabel").Visible);
            Assert.AreEqual("Uninstall", Find<Button>("NextButton").Text);
            Assert.IsTrue(Find<Button>("NextButton").Enabled);
        }

        [Test]
        public void DeutschChangesTheTextsAndReturnsToWelcome()
        {
            Click("LanguageChangeButton");
            Assert.AreEqual("LanguageTabPage", Page());
            // Index 0 is the German entry. Choosing it returns to Welcome with no Next click.
            Find<ComboBox>("LanguageComboBox").SelectedIndex = 0;
            Assert.AreEqual("WelcomeTabPage", Page());
            Assert.AreEqual("Plug'n'Play-Druckertreiber installieren", Find<RadioButton>("InstallRadioButton").Text);
            Assert.AreEqual("Installierte Treiberversion:", Find<Label>("InstalledDriverVerTextLabel").Text);
            Assert.AreEqual("Willkommen", Find<TabPage>("WelcomeTabPage").Text);
            Assert.AreEqual("Installieren", Find<Button>("NextButton").Text);
            Assert.AreEqual("Abbrechen", Find<Button>("CancelButton").Text);
        }

        [Test]
        public void BothLanguagesHoldTheSameStrings()
        {
            ResourceManager German = new ResourceManager("LanneVan.StrRes_DE", typeof(Form1).Assembly);
            ResourceManager English = new ResourceManager("LanneVan.StrRes_EN", typeof(Form1).Assembly);
            ArrayList GermanKeys = new ArrayList();
            ArrayList EnglishKeys = new ArrayList();
            // The invariant culture, with tryParents false, reads only the neutral resources. Keys
            // are compared regardless of order; values are not compared.
            foreach (DictionaryEntry Entry in German.GetResourceSet(CultureInfo.InvariantCulture, true, false))
            {
                GermanKeys.Add(Entry.Key);
            }
            foreach (DictionaryEntry Entry in English.GetResourceSet(CultureInfo.InvariantCulture, true, false))
            {
                EnglishKeys.Add(Entry.Key);
            }
            CollectionAssert.AreEquivalent(EnglishKeys, GermanKeys);
        }

        [Test]
        public void AboutShowsTheVersionsOfProgramSystemAndPackage()
        {
            Click("AboutButton");
            Assert.AreEqual("AboutTabPage", Page());
            // Only the part before the bracket is checked, so the bracketed detail can vary.
            StringAssert.StartsWith("1.0.0 [", Find<Label>("ToolVersionNumberLabel").Text);
            StringAssert.StartsWith(Environment.OSVersion.VersionString + " [", Find<Label>("OSVersionNumberLabel").Text);
            Assert.AreEqual(Environment.OSVersion.Platform.ToString(), Find<Label>("OSVersionNameLabel").Text);
            Assert.AreEqual("Driver Package Version: 1.2.5.10", Find<Label>("DriverPackageVersionLabel").Text);
        }

        [Test]
        public void BackFollowsTheParentPagesAndCancelCloses()
        {
            EnterAddress("9");
            Assert.AreEqual("IPTabPage", Page());
            // Back goes to the parent page, not to the previous one: from About it returns to
            // Welcome.
            Click("BackButton");
            Assert.AreEqual("PortTabPage", Page());
            Click("BackButton");
            Assert.AreEqual("WelcomeTabPage", Page());
            Click("AboutButton");
            Click("BackButton");
            Assert.AreEqual("WelcomeTabPage", Page());
            Click("CancelButton");
            Assert.IsTrue(Window.IsDisposed);
        }

        [Test]
        public void PortPageListsTheSpoolersPorts()
        {
            ChooseAndNext("InstallAndAddPrinterRadioButton");
            Assert.AreEqual("PortTabPage", Page());
            // A fresh folder lists exactly these three ports, in this order. Next stays disabled
            // until one is chosen.
            CollectionAssert.AreEqual(new[] { "LPT1:", "COM1:", "FILE:" }, Find<ComboBox>("PortComboBox").Items);
            Assert.IsFalse(Find<Button>("NextButton").Enabled);
        }

        [Test]
        public void NewNetworkPortIsListedChosenAndKept()
        {
            EnterAddress("9");
            Assert.AreEqual("127_0_0_9", Find<TextBox>("HostNameTextBox").Text);
            Click("NextButton");
            Assert.AreEqual("PortTabPage", Page());
            Assert.IsTrue(Find<RadioButton>("CurrentPortRadioButton").Checked);
            Assert.AreEqual("127_0_0_9", Find<ComboBox>("PortComboBox").SelectedItem);
            Assert.IsTrue(Find<Button>("NextButton").Enabled);
            // The new port is still listed in a new window, so it was kept in the folder.
            Restart();
            CollectionAssert.Contains(Find<ComboBox>("PortComboBox").Items, "127_0_0_9");
        }

        /// <summary>
        /// Cases: octet 300 is out of range, LPT1: is already a port, and the third name ends in CR
        /// LF. Each gives one message, stays on the IP page, and leaves only the three starting
        /// ports.
        /// </summary>
        [TestCase("300", "127_0_0_300")]
        [TestCase("9", "LPT1:")]
        [TestCase("9", "127_0_0_9\r\n")]
        public void RefusedPortGivesAMessageAndCreatesNothing(String param_Octet4, String param_PortName)
        {
            EnterAddress(param_Octet4);
            Find<TextBox>("HostNameTextBox").Text = param_PortName;
            Assert.AreEqual(1, ClickClosingMessages("NextButton"));
            Assert.AreEqual("IPTabPage", Page());
            Restart();
            Assert.AreEqual(3, Find<ComboBox>("PortComboBox").Items.Count);
        }

        [Test]
        public void PortThatTheSpoolerCannotKeepGivesAMessage()
        {
            // The subfolder is never created, so storing the new port there fails.
            Environment.SetEnvironmentVariable("WINSPOOL_DIR", Path.Combine(SpoolerDir, "Missing"));
            EnterAddress("9");
            Assert.AreEqual(1, ClickClosingMessages("NextButton"));
            Assert.AreEqual("IPTabPage", Page());
        }

        [Test]
        public void InstallPutsTheDriverInAndRemovesTheUnpackedPackage()
        {
            // Next with the default install option installs the driver only.
            Click("NextButton");
            Assert.AreEqual("InstallTabPage", Page());
            Assert.AreEqual("The driver of norrifen iFP-X was installed.", Find<Label>("InstallStatusLabel").Text);
            // The unpack folder under the temp path must be gone after installing.
            Assert.IsFalse(Directory.Exists(Path.Combine(Path.GetTempPath(), "LanneVanDriverTemp")));
            Assert.AreEqual("Finish", Find<Button>("CancelButton").Text);
            Assert.IsTrue(Find<Button>("CancelButton").Enabled);
            // After the install, the version label must show the installed version, the same
            // number as the package version.
            Click("AboutButton");
            Assert.AreEqual("1.2.5.10", Find<Label>("InstalledDriverVerNumLabel").Text);
        }

        [Test]
        public void InstallAndAddPrinterOnAListedPort()
        {
            InstallAndAddPrinter("COM1:");
            Assert.AreEqual("InstallTabPage", Page());
            StringAssert.EndsWith("The printer norrifen iFP-X was added on the port COM1:.", Find<Label>("InstallStatusLabel").Text);
            // printers.txt holds the printer name, port and driver name separated by tabs.
            StringAssert.Contains(Model + "\tCOM1:\t" + Model, File.ReadAllText(Path.Combine(SpoolerDir, "printers.txt")));
        }

        [Test]
        public void RefusedPrinterGivesTheSpoolersMessageOnThePage()
        {
            InstallAndAddPrinter("COM1:");
            Restart();
            // The second window uses the same printer name on another port. The spooler's refusal
            // text is appended to the status.
            InstallAndAddPrinter("FILE:");
            StringAssert.EndsWith("The installation failed: Printer already exists", Find<Label>("InstallStatusLabel").Text);
        }

        [Test]
        public void UninstallRemovesPrinterAndDriver()
        {
            InstallAndAddPrinter("LPT1:");
            Restart();
            ChooseAndNext("UnInstallRadioButton");
            Assert.AreEqual("UninstallTabPage", Page());
            // The printer is removed before the driver, and the two lines are joined with
            // Environment.NewLine.
            Assert.AreEqual("The printer norrifen iFP-X was removed." + Environment.NewLine + "The driver of norrifen iFP-X was removed.", Find<Label>("UninstallStatusLabel").Text);
            Assert.AreEqual("Finish", Find<Button>("CancelButton").Text);
            Restart();
            Assert.AreEqual("Not installed", Find<Label>("InstalledDriverVerNumLabel").Text);
        }

        [Test]
        public void UninstallWithNothingInstalledSaysSo()
        {
            ChooseAndNext("UnInstallRadioButton");
            Assert.AreEqual("No driver of norrifen iFP-X is installed.", Find<Label>("UninstallStatusLabel").Text);
        }

        [Test]
        public void OnlyAnUnpackFolderWhosePathHoldsTempIsDeleted()
        {
            String Kept = Directory.CreateDirectory(Path.Combine(SpoolerDir, "Unpacked")).FullName;
            String Deleted = Directory.CreateDirectory(Path.Combine(SpoolerDir, "UnpackTemp")).FullName;
            // The return value counts deleted folders: UnpackTemp gives 1 and is removed, while
            // Unpacked gives 0 and stays.
            Assert.AreEqual(0, Window.UI_DeleteDriverUnpackFolder(Kept));
            Assert.AreEqual(1, Window.UI_DeleteDriverUnpackFolder(Deleted));
            Assert.IsTrue(Directory.Exists(Kept));
            Assert.IsFalse(Directory.Exists(Deleted));
        }
    }
}
