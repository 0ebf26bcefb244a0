/*
 * Event data naming the PushPanelItem whose caption bar was clicked. The parameterless constructor
 * leaves Item null, and Item stays writable, so a handler can replace it.
 */
using System;

namespace Zalteno.Controls
{
	/// <summary>
	/// PushPanel中Item的标题栏点击事件消息参数
	/// </summary>
	public class PushPanelItemCaptionClickEventArgs : EventArgs
	{
		#region 构造函数

		public PushPanelItemCaptionClickEventArgs()
		{ }

		public PushPanelItemCaptionClickEventArgs(PushPanelItem item)
			: this()
		{
			_item = item;
		}

		#endregion


		#region 属性

		/// <summary>
		/// 获取或设置消息传递的Item对象
		/// </summary>
        public PushPanelItem Item
		{
			get
			{
				return _item;
			}
			set
			{
				_item = value;
			}
		}

		#endregion

        PushPanelItem _item;
    }
}
