/*
 * Sets out the drawing contract for a family of custom controls on top of the Windows Forms tool
 * strip renderer. Callers paint a part by calling a public Draw or Darw method with that part's
 * event arguments. Each of these methods passes the arguments unchanged to a matching protected
 * abstract OnRender hook, so all real painting lives in a concrete subclass. Three more abstract
 * members let the subclass shape a SkinForm's window region and set up a SkinForm or
 * DataGridViewEx. The class keeps no state of its own.
 */
namespace Zalteno.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Because it derives from ToolStripRenderer, a subclass instance can also be used as an
    /// ordinary tool strip renderer. A subclass must implement every abstract member declared here.
    /// </summary>
    public abstract class RendererBase : ToolStripRenderer
    {
        /// <summary>
        /// Protected and empty, so only subclasses can create instances. Any state a skin needs has
        /// to be set up in the subclass constructor.
        /// </summary>
        protected RendererBase()
        {

        }

        /// <summary>
        /// Returns the Region to apply to the given form's window. Region is disposable, so whoever
        /// receives it decides when it is assigned or disposed.
        /// </summary>
        public abstract Region CreateSkinFormRegion(SkinForm form);
        /// <summary>
        /// Nothing here fixes whether this runs before or after CreateSkinFormRegion, so an
        /// implementation should not depend on either order.
        /// </summary>
        public abstract void InitSkinForm(SkinForm form);
        public abstract void InitDataGridViewEx(DataGridViewEx dataGridView);

        /// <summary>
        /// The public Draw methods are non-virtual, so callers always reach the same wrapper. A
        /// subclass changes the output only through the protected hook that each wrapper calls.
        /// </summary>
        public void DrawSkinForm(SkinFormRenderEventArgs e)
        {
            OnRenderSkinForm(e);
        }

        public void DrawPanelBorder(PanelBorderRenderEventArgs e)
        {
            OnRenderPanelBorder(e);
        }

        public void DrawPanelBackground(PanelBackgroundRenderEventArgs e)
        {
            OnRenderPanelBackground(e);
        }

        public void DrawFormWndlessControl(FormWndlessControlRenderEventArgs e)
        {
            OnRenderFormWndlessControl(e);
        }

        /// <summary>
        /// Unlike its neighbours, this takes plain PaintEventArgs. The hook therefore gets only a
        /// Graphics and a clip rectangle, with no track bar data.
        /// </summary>
        public void DrawTrackBarExBackground(PaintEventArgs e)
        {
            OnRenderTrackBarExBackground(e);
        }

        public void DrawTrackBarExTrack(TrackBarExTrackRenderEventArgs e)
        {
            OnRenderTrackBarExTrack(e);
        }

        public void DrawTrackBarExTick(TrackBarExTickRenderEventArgs e)
        {
            OnRenderTrackBarExTick(e);
        }

        public void DrawTrackBarExThumb(TrackBarExThumbRenderEventArgs e)
        {
            OnRenderTrackBarExThumb(e);
        }

        public void DrawListItem(ListItemRenderEventArgs e)
        {
            OnRenderListItem(e);
        }

        public void DrawSeparatorLineControl(SeparatorLineControlRenderEventArgs e)
        {
            OnRenderSeparatorLineControl(e);
        }

        public void DrawButtonExBackground(ButtonExBackgroundRenderEventArgs e)
        {
            OnRenderButtonExBackground(e);
        }

        public void DrawSplitContainerExSpliterBackground(SplitContainerExSpliterBackgroundRenderEventArgs e)
        {
            OnRenderSplitContainerExSpliterBackground(e);
        }

        public void DrawSplitContainerExButton(SplitContainerExButtonRenderEventArgs e)
        {
            OnRenderSplitContainerExButton(e);
        }

        /// <summary>
        /// The Darw spelling is part of the public name of all four scroll bar entry points, so
        /// renaming them would break callers. Each forwards to the hook with the same part name,
        /// even though the hooks below list thumb before track.
        /// </summary>
        public void DarwScrollBarArrow(ScrollBarRenderArrowEventArgs e)
        {
            OnRenderScrollBarArrow(e);
        }

        public void DarwScrollBarTrack(ScrollBarRenderTrackEventArgs e)
        {
            OnRenderScrollBarTrack(e);
        }

        public void DarwScrollBarThumb(ScrollBarRenderThumbEventArgs e)
        {
            OnRenderScrollBarThumb(e);
        }

        public void DarwScrollBarSizer(ScrollBarRenderSizerEventArgs e)
        {
            OnRenderScrollBarSizer(e);
        }

        public void DrawToolTipEx(ToolTipExRenderEventArgs e)
        {
            OnRenderToolTipEx(e);
        }

        public void DrawCustomComboBoxDropdownButton(CustomComboBoxDropdownButtonRenderEventArgs e)
        {
            OnRenderCustomComboBoxDropdownButton(e);
        }

        public void DrawUrlComboBoxDropdownButton(UrlComboBoxDropdownButtonRenderEventArgs e)
        {
            OnRenderUrlComboBoxDropdownButton(e);
        }

        public void DrawListBoxExItem(ListBoxExItemRenderEventArgs e)
        {
            OnRenderListBoxExItem(e);
        }

        public void DrawDataGridViewExCell(DataGridViewExCellRenderEventArgs e)
        {
            OnRenderDataGridViewExCell(e);
        }

        public void DrawTabControlExTabPages(TabControlExTabPagesRenderEventArgs e)
        {
            OnRenderTabControlExTabPages(e);
        }

        public void DrawTabControlExUpDownButton(TabControlExUpDownButtonRenderEventArgs e)
        {
            OnRenderTabControlExUpDownButton(e);
        }

        public void DrawImage(ImageRenderEventArgs e)
        {
            OnRenderImage(e);
        }

        public void DrawText(TextRenderEventArgs e)
        {
            OnRenderText(e);
        }

        public void DrawBorder(BorderRenderEventArgs e)
        {
            OnRenderBorder(e);
        }

        /// <summary>
        /// These are protected, so outside code reaches them only through the matching public
        /// wrappers above.
        /// </summary>
        protected abstract void OnRenderSkinForm(SkinFormRenderEventArgs e);
        protected abstract void OnRenderPanelBorder(PanelBorderRenderEventArgs e);
        protected abstract void OnRenderPanelBackground(PanelBackgroundRenderEventArgs e);
        protected abstract void OnRenderFormWndlessControl(FormWndlessControlRenderEventArgs e);
        protected abstract void OnRenderTrackBarExBackground(PaintEventArgs e);
        protected abstract void OnRenderTrackBarExTrack(TrackBarExTrackRenderEventArgs e);
        protected abstract void OnRenderTrackBarExTick(TrackBarExTickRenderEventArgs e);
        protected abstract void OnRenderTrackBarExThumb(TrackBarExThumbRenderEventArgs e);
        protected abstract void OnRenderListItem(ListItemRenderEventArgs e);
        protected abstract void OnRenderSeparatorLineControl(SeparatorLineControlRenderEventArgs e);
        protected abstract void OnRenderButtonExBackground(ButtonExBackgroundRenderEventArgs e);
        protected abstract void OnRenderSplitContainerExSpliterBackground(SplitContainerExSpliterBackgroundRenderEventArgs e);
        protected abstract void OnRenderSplitContainerExButton(SplitContainerExButtonRenderEventArgs e);
        protected abstract void OnRenderScrollBarArrow(ScrollBarRenderArrowEventArgs e);
        protected abstract void OnRenderScrollBarThumb(ScrollBarRenderThumbEventArgs e);
        protected abstract void OnRenderScrollBarTrack(ScrollBarRenderTrackEventArgs e);
        protected abstract void OnRenderScrollBarSizer(ScrollBarRenderSizerEventArgs e);
        protected abstract void OnRenderToolTipEx(ToolTipExRenderEventArgs e);
        protected abstract void OnRenderCustomComboBoxDropdownButton(CustomComboBoxDropdownButtonRenderEventArgs e);
        protected abstract void OnRenderUrlComboBoxDropdownButton(UrlComboBoxDropdownButtonRenderEventArgs e);
        protected abstract void OnRenderListBoxExItem(ListBoxExItemRenderEventArgs e);
        protected abstract void OnRenderDataGridViewExCell(DataGridViewExCellRenderEventArgs e);
        protected abstract void OnRenderTabControlExTabPages(TabControlExTabPagesRenderEventArgs e);
        protected abstract void OnRenderTabControlExUpDownButton(TabControlExUpDownButtonRenderEventArgs e);
        /// <summary>
        /// Image, text and border are the three parts named after no single control. They are
        /// reached through DrawImage, DrawText and DrawBorder.
        /// </summary>
        protected abstract void OnRenderImage(ImageRenderEventArgs e);
        protected abstract void OnRenderText(TextRenderEventArgs e);
        protected abstract void OnRenderBorder(BorderRenderEventArgs e);

    }
}
