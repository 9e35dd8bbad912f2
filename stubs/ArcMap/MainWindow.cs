// Stand-in for ArcMap's window, not ArcMap itself: a toolbar made from the add-in's toolbar class,
// its menus, commands and tool control, and the map's layer list.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.SystemUI;

namespace ArcMap
{
    public class MainWindow : Form
    {
        private readonly ArcMapApplication application;
        // The toolbar's own items; a menu's items are asked when it opens.
        private readonly Dictionary<ToolStripItem, BaseCommand> toolbarCommands = new Dictionary<ToolStripItem, BaseCommand>();
        private readonly ListBox layersListBox = new ListBox();
        private readonly Timer enabledTimer = new Timer();

        public MainWindow(ArcMapApplication application, string toolbarProgId)
        {
            this.application = application;
            Text = "ArcMap (stand-in)";
            Width = 1000;
            Height = 500;

            layersListBox.Dock = DockStyle.Fill;
            Controls.Add(layersListBox);
            Label layersLabel = new Label();
            layersLabel.Text = "Layers";
            layersLabel.Dock = DockStyle.Top;
            Controls.Add(layersLabel);
            ((Map)((MxDocument)application.Document).FocusMap).LayerAdded += layer => layersListBox.Items.Add(layer.Name);

            BaseToolbar toolbar = (BaseToolbar)ArcMapApplication.Create(toolbarProgId);
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Text = toolbar.Caption;
            toolStrip.Items.Add(new ToolStripLabel(toolbar.Caption));
            toolStrip.Items.Add(new ToolStripSeparator());
            addItems(toolStrip.Items, toolbar, toolbarCommands, true);
            Controls.Add(toolStrip);

            enabledTimer.Interval = 500;
            enabledTimer.Tick += (sender, e) => refreshEnabled(toolbarCommands);
            enabledTimer.Start();
            refreshEnabled(toolbarCommands);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            enabledTimer.Stop();
            application.Shutdown();
            base.OnFormClosed(e);
        }

        private void addItems(ToolStripItemCollection target, BaseCommandBar bar, Dictionary<ToolStripItem, BaseCommand> commands, bool onToolbar)
        {
            foreach (CommandBarItem item in bar.Items)
            {
                if (item.BeginGroup && target.Count > 0)
                    target.Add(new ToolStripSeparator());
                object made = ArcMapApplication.Create(item.ProgId);
                BaseCommandBar menu = made as BaseCommandBar;
                if (menu != null)
                {
                    ToolStripDropDownItem menuItem = onToolbar ? (ToolStripDropDownItem)new ToolStripDropDownButton(menu.Caption) : new ToolStripMenuItem(menu.Caption);
                    Dictionary<ToolStripItem, BaseCommand> menuCommands = new Dictionary<ToolStripItem, BaseCommand>();
                    addItems(menuItem.DropDownItems, menu, menuCommands, false);
                    menuItem.DropDownOpening += (sender, e) => refreshEnabled(menuCommands);
                    target.Add(menuItem);
                    continue;
                }
                BaseCommand command = (BaseCommand)made;
                if (command is ICommandSubType)
                    ((ICommandSubType)command).SetSubType(item.SubType);
                command.OnCreate(application);
                ToolStripItem commandItem;
                if (command is IToolControl)
                {
                    // ArcMap hosts a tool control through its window handle, whatever made that
                    // window. Here Control.FromHandle finds a control only when the handle belongs
                    // to a WinForms control in this process, and gives null otherwise.
                    commandItem = new ToolStripControlHost(Control.FromHandle(new IntPtr(((IToolControl)command).hWnd)));
                }
                else
                {
                    commandItem = onToolbar ? (ToolStripItem)new ToolStripButton(command.Caption, command.Bitmap) : new ToolStripMenuItem(command.Caption, command.Bitmap);
                    commandItem.ToolTipText = command.Tooltip;
                    commandItem.Click += (sender, e) => command.OnClick();
                }
                commands[commandItem] = command;
                target.Add(commandItem);
            }
        }

        private static void refreshEnabled(Dictionary<ToolStripItem, BaseCommand> commands)
        {
            foreach (KeyValuePair<ToolStripItem, BaseCommand> pair in commands)
                pair.Key.Enabled = pair.Value.Enabled;
        }
    }
}
