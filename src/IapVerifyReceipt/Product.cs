using System;

namespace IapVerifyReceipt
{
	/// <summary>
	/// One product of a verified receipt; only listed in VerifyReceipt's text.
	/// </summary>
	[Serializable]
	public class Product
	{
	}
}
