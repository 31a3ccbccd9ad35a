using System;

namespace IapResponse
{
	/// <summary>
	/// One product of an in-app store response; IapSample reads its price.
	/// </summary>
	[Serializable]
	public class Product
	{
		public double price;

		public override string ToString()
		{
			return "[Product]\nprice: " + price + "\n";
		}
	}
}
