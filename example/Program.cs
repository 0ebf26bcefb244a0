/*
 * Builds a demo window: a SkinForm with a menu strip, a tool strip, a status strip and a
 * three-column grid of the library's controls, then runs it. Each Skin menu item passes a new
 * renderer to SetRenderer. SetRenderer stores that renderer in RendererManager and
 * ToolStripManager and assigns it to every strip held in _strips. _strips must be filled before
 * the first SetRenderer call, which Main makes just before Application.Run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalteno.Controls;

namespace Example
{
    /// <summary>
    /// A SkinForm with the library's main controls; the Skin menu switches the renderer.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The strips SetRenderer restyles; it is assigned in Main before any SetRenderer call, so
        /// the loop there never sees it null.
        /// </summary>
        static ToolStrip[] _strips;

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            SkinForm form = new SkinForm();
            form.Text = "Zalteno.Controls example";
            form.Icon = SystemIcons.Application;
            form.Size = new Size(760, 560);

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem skin = new ToolStripMenuItem("Skin");
            // Each click builds a fresh renderer; the delegates ignore the sender and event
            // arguments.
            skin.DropDownItems.Add("Default blue", null, delegate { SetRenderer(new ColorRenderer()); });
            skin.DropDownItems.Add("Sea green", null, delegate { SetRenderer(new ColorRenderer(Color.SeaGreen)); });
            skin.DropDownItems.Add("Style 2", null, delegate { SetRenderer(new ColorStyle2Renderer()); });
            menu.Items.Add(skin);

            ToolStrip tools = new ToolStrip();
            tools.Items.Add(new ToolStripButton("Open"));
            tools.Items.Add(new ToolStripSeparator());
            tools.Items.Add(new ToolStripSplitButton("Save"));

            StatusStrip status = new StatusStrip();
            status.Items.Add(new ToolStripStatusLabel("Ready"));
            _strips = new ToolStrip[] { menu, tools, status };

            TableLayoutPanel grid = new TableLayoutPanel();
            grid.Dock = DockStyle.Fill;
            grid.ColumnCount = 3;
            // Three equal percent columns; no row count is set, so rows are added as controls
            // arrive.
            for (int i = 0; i < 3; i++)
            {
                grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3F));
            }
            grid.Padding = new Padding(6);

            UrlComboBox url = new UrlComboBox();
            string[] hosts = { "alpha.example.com", "beta.example.com", "gamma.example.com" };
            foreach (string host in hosts)
            {
                ListBoxExItem item = new ListBoxExItem();
                item.Text = host;
                // For "alpha.example.com", Split('.')[0] is "alpha", so the Tag becomes "The alpha
                // site".
                item.Tag = "The " + host.Split('.')[0] + " site";
                item.Image = SystemIcons.Information.ToBitmap();
                url.Items.Add(item);
            }

            CustomComboBox custom = new CustomComboBox();
            for (int i = 1; i <= 5; i++)
            {
                ListBoxExItem item = new ListBoxExItem();
                item.Text = "Item " + i;
                custom.Items.Add(item);
            }

            WatermarkTextBox watermark = new WatermarkTextBox();
            watermark.EmptyTextTip = "Type here";

            ListItem listItem = new ListItem();
            listItem.Text = "List item";

            ButtonEx button = new ButtonEx();
            button.Text = "Split button";
            button.SplitButton = true;

            TabControlEx tabs = new TabControlEx();
            tabs.DrawCloseButton = true;
            tabs.TabPages.Add("First");
            tabs.TabPages.Add("Second");
            tabs.TabPages.Add("Third");

            DataGridViewEx dataGrid = new DataGridViewEx();
            dataGrid.Columns.Add("name", "Name");
            dataGrid.Columns.Add("value", "Value");
            dataGrid.Rows.Add("Width", "760");
            dataGrid.Rows.Add("Height", "560");

            SplitContainerEx split = new SplitContainerEx();
            split.Panel1.Controls.Add(new Label { Text = "Panel 1", Dock = DockStyle.Fill });
            split.Panel2.Controls.Add(new Label { Text = "Panel 2", Dock = DockStyle.Fill });

            PanelBase panel = new PanelBase();
            panel.RoundStyle = RoundStyle.All;
            panel.Radius = 8;

            // The grid fills left to right, row by row, in this array's order, and each control
            // gets the same Fill docking and 6-pixel margin.
            Control[] controls = { url, custom, watermark, listItem, new LineControl(), button,
                tabs, dataGrid, split, panel, new SeparatorLineControl(), new TrackBarEx() };
            foreach (Control control in controls)
            {
                control.Dock = DockStyle.Fill;
                control.Margin = new Padding(6);
                grid.Controls.Add(control);
            }

            // With url taking two cells, the twelve controls use thirteen cells, so there are five
            // rows and the last holds only the TrackBarEx.
            grid.SetColumnSpan(url, 2); // wide enough for the descriptions
            form.Controls.Add(grid);
            // Add order sets the docking order: the grid, added first, fills what the strips
            // leave, and the menu, added after tools, sits above it.
            form.Controls.Add(tools);
            form.Controls.Add(menu);
            form.Controls.Add(status);
            // Registers the menu as the form's main menu strip.
            form.MainMenuStrip = menu;

            // Applies the current renderer once before the form is shown, so the strips start with
            // a matching look.
            SetRenderer(RendererManager.Renderer);
            Application.Run(form);
        }

        static void SetRenderer(RendererBase renderer)
        {
            RendererManager.Renderer = renderer;
            // Mono hands its own drop-downs the global renderer.
            ToolStripManager.Renderer = renderer;
            // Strips that already exist are updated one by one, so a switch also reaches the menu,
            // tool and status strips.
            foreach (ToolStrip strip in _strips)
            {
                strip.Renderer = renderer;
            }
        }
    }
}
