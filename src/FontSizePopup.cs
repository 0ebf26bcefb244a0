/*
 * Shows a borderless list of font sizes and reports which entry was clicked. Moving the mouse
 * keeps the list selection on the row under the pointer. A click selects that row, hides the popup
 * and raises FontSizeSelected with the item's text. Handlers are stored in the inherited Events
 * list under a private key object.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Zalteno.Controls
{
  internal class FontSizePopup : PopupHost
  {
    private static readonly object EventFontSizeSelected = new object();
    ListBoxEx listBoxEx;

    public event EventHandler<SelectedEventArgs> FontSizeSelected
    {
      add { Events.AddHandler(EventFontSizeSelected, value); }
      remove { Events.RemoveHandler(EventFontSizeSelected, value); }
    }

    public FontSizePopup()
    {
      this.InitializeComponent();
      // Moving the mouse only tracks the hovered row as the selection; the click handler is what
      // raises the event.
      this.listBoxEx.MouseMove += this.ListBoxExMouseMove;
      this.listBoxEx.MouseClick += this.ListBoxExMouseClick;
    }
    
    internal ListBoxEx ListBox
    {
      get { return listBoxEx; }
    }
    
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      if(disposing)
      {
        this.listBoxEx.Dispose();
      }
    }
    
    private void OnFontSizeSelected(SelectedEventArgs e)
    {
      // The popup is hidden before any handler runs, so handlers always see it already closed.
      this.Hide();
      var eh = Events[EventFontSizeSelected] as EventHandler<SelectedEventArgs>;
      if(eh != null)
      {
        eh(this, e);
      }
    }
    #region 事件处理
    private void ListBoxExMouseClick(object sender, MouseEventArgs e)
    {
      listBoxEx.SelectedIndex = listBoxEx.IndexFromPoint(e.Location);
      // IndexFromPoint returns -1 for a click below the last item, and then no event is raised.
      if(listBoxEx.SelectedIndex != -1)
      {
        string fontSize = listBoxEx.SelectedItem.ToString();
        OnFontSizeSelected(new SelectedEventArgs(fontSize));
      }
    }

    private void ListBoxExMouseMove(object sender, MouseEventArgs e)
    {
      listBoxEx.SelectedIndex = listBoxEx.IndexFromPoint(e.Location);
    }
    #endregion
    
    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
      this.listBoxEx = new Zalteno.Controls.ListBoxEx();
      this.SuspendLayout();
      // 
      // listBoxEx
      // 
      this.listBoxEx.BackColor = System.Drawing.Color.FromArgb(231, 246, 253);
      this.listBoxEx.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.listBoxEx.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.listBoxEx.FormattingEnabled = true;
      this.listBoxEx.ItemHeight = 20;
      this.listBoxEx.Location = new System.Drawing.Point(2, 2);
      this.listBoxEx.Name = "listBoxEx";
      this.listBoxEx.RowBackColor1 = System.Drawing.Color.FromArgb(231, 246, 253);
      this.listBoxEx.Size = new System.Drawing.Size(67, 120);
      this.listBoxEx.TabIndex = 0;
      // 
      // FontSizePopup
      // 
      this.ClientSize = new System.Drawing.Size(71, 124);
      this.Controls.Add(this.listBoxEx);
      this.Name = "FontSizePopup";
      this.ResumeLayout(false);
    }
    #endregion
  }
}
