/*
 * Holds a receipt-verification reply (status, detail, message, count and products) whose ToString
 * writes labeled lines, then each product's text when the list is non-null.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace IapVerifyReceipt
{
	
	[Serializable]
	public class VerifyReceipt
	{
		public int status;
		public string detail;
		public string message;
		public int count;
		public List<Product> product;
		
		public string ToString()
		{
			
			var sb = new StringBuilder("[VerifyReceipt]\n");
			sb.Append("status: " + status + "\n");
			sb.Append("detail: " + detail + "\n");
			sb.Append("message: " + message + "\n");
			sb.Append("count: " + count + "\n");
			
			if (product != null)
			{
				foreach (var item in product)
				{
					sb.Append(item.ToString());
				}
			}
			
			return sb.ToString();
		}
		
	}


}
