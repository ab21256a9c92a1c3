using System;

using CommLib.Errors;

namespace CommLib.Messages
{
	public static class GeneralFunctions
	{
		#region Conversions
		public static class BitConversation
		{
			public static byte[] GetBytes(ushort number)
			{
				byte[] bNumber = new byte[2];
				// Big-endian split, so 300 gives {0x01, 0x2C}.
				bNumber[0] = (byte)(number/256);
				bNumber[1] = (byte)(number%256);
				return bNumber;
			}
			public static byte[] GetBytes(short number)
			{
				byte[] retVal = BitConverter.GetBytes(number),tempVar=new byte[2];
				tempVar[0]=retVal[1];
				tempVar[1]=retVal[0];
				return tempVar;
			}
			public static short GetShort(byte[] number)
			{
				// Inverse of GetBytes: {0xFF, 0xFE} gives 65534, which becomes -2 after the short
				// cast.
				return (short)(number[0]*256+number[1]);
			}
		}
		#endregion
	}

}
