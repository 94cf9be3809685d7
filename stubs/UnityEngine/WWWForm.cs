// Stand-in for Unity's WWWForm: fields sent URL-encoded.
using System;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly StringBuilder fields = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			// Uri.EscapeDataString turns a space into "%20", where Unity's form encodes it as "+".
			fields.Append(fields.Length > 0 ? "&" : "").Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
	}
}
