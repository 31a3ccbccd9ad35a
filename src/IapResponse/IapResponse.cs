/*
 * Serializable records for an in-app purchase reply: a Response wraps a Result, which carries the
 * transaction id, receipt, count and a product list, while Status stands alone with a code and
 * message. Each ToString writes a bracketed header and one labeled line per field, and the outer
 * records append the text of their nested records.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace IapResponse
{

	[Serializable]	
	public class Status
	{
		public string code;
		public string message;
		
		public string ToString()
		{
			var sb = new StringBuilder("[Status]\n");
			sb.Append("code: " + code + "\n");
			sb.Append("message: " + message + "\n");
			
			return sb.ToString();
		}
		
	}
	
	[Serializable]
	public class Result 
	{
		public string message;
		public string code;
		public string txid;
		public string receipt;
		public int count;
		public List<Product> product;

		public string ToString()
		{
			var sb = new StringBuilder("[Result]\n");
			sb.Append("message: " + message + "\n");
			sb.Append("code: " + code + "\n");
			sb.Append("txid: " + txid + "\n");
			sb.Append("receipt: " + receipt + "\n");
			sb.Append("count: " + count + "\n");
			
			// A null product list is skipped, so only the header fields print; count is printed as
			// stored and is not compared with the list size.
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
	
	[Serializable]
	public class Response
	{
		public string api_version;
		public string identifier;
		public string method;
		public Result result;
		
		
		public string ToString()
		{
			var sb = new StringBuilder("[Response]\n");
			sb.Append("api_version: " + api_version + "\n");
			sb.Append("identifier: " + identifier + "\n");
			sb.Append("method: " + method + "\n");
			
			// With no result the text ends after the method line; otherwise a blank line separates
			// the result block.
			if (result != null)
			{
				sb.Append("\n" + result.ToString());
			}
			
			return sb.ToString();
		}
	}


}
