using System.Collections.Generic;

namespace CommLib.Messages
{
	public class DataFrame
	{
		readonly List <byte> data = new List <byte>();
		/// <summary>
		/// Returns a copy, so changing the array does not change the frame.
		/// </summary>
		public byte[] Data
		{
			get
			{
				return data.ToArray();
			}
		}
		public void AddByte(byte addingByte)
		{
			data.Add(addingByte);
		}
		public void AddByte(byte[] addingByte)
		{
			data.AddRange (addingByte);
		}
	}
}
