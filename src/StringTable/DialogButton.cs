/*
 * Captions for the standard dialog buttons, one static read-only string per button. The doc
 * comment states that each field name matches its resource key.
 */
#region Using Directives


#endregion

namespace Zalteno.Controls.StringTable
{
    /// <summary>
	/// 本类库引用的字符串常量，类库组合键值与资源项相同
	/// </summary>
    internal static class DialogButton
	{
		internal static readonly string BtnCancel = "取消";
		internal static readonly string BtnIgnore = "忽略";
		internal static readonly string BtnNo = "否";
		internal static readonly string BtnOk = "确定";
		internal static readonly string BtnRetry = "重试";
		internal static readonly string BtnYes = "是";
		internal static readonly string BtnAbort = "中止";
	}
}
