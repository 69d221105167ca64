namespace fb
{
	/// <summary>
	/// 俄服回调分发（RussCallbackMessage）使用的 FaceBook 回调入口，处理同 FaceBookCallbackMessage
	/// </summary>
	public class FaceBookCallbackMessage : global::FaceBookCallbackMessage
	{
	}
}
