using System;

namespace CommLib.Messages
{
	public abstract class CommunicationPacket
	{
		protected int messageLength;
		protected CommunicationPacket()
		{
		}
	}
	public abstract class ApplicationDataUnit:CommunicationPacket
	{
		protected ApplicationDataUnit()
		{
		}
		protected byte slaveAddress;
		/// <summary>
		/// Bytes covered by the CRC, in order: slave address, function code, then the PDU data.
		/// </summary>
		protected byte[] CheckFrame
		{
			get
			{
				System.Collections.Generic.List<byte> tempArr = new System.Collections.Generic.List<byte>();
				tempArr.Add(slaveAddress);
				tempArr.Add(pdu.FunctionCode);
				if (pdu.Frame.Data.Length != 0)
				{
					tempArr.AddRange(pdu.Frame.Data);
				}
				return (tempArr.ToArray());
			}
		}

		protected byte[] errorCheck = new byte[2];

		protected string errorMessage="";

		/// <summary>
		/// Wire frame: CheckFrame followed by the two stored CRC bytes.
		/// </summary>
		public byte[] Packet
		{
			get
			{
				System.Collections.Generic.List <byte> bData = new System.Collections.Generic.List<byte>();
				bData.AddRange(CheckFrame);
				bData.AddRange(errorCheck);
				return bData.ToArray();
			}
		}
		/// <summary>
		/// Returns false and sets errorMessage for a Modbus exception reply or a CRC mismatch.
		/// </summary>
		internal bool CheckError(ApplicationDataUnit request)
		{
			// An exception reply carries the request function plus 0x80, so a 0x03 request gets
			// 0x83. Codes outside 1 to 8 fall through to the CRC check.
			if (pdu.FunctionCode == request.Packet[1] + 0x80)
			{
				if (pdu.Frame.Data[0] > 0 && pdu.Frame.Data[0] < 0x09)
				{
					switch (pdu.Frame.Data[0])
					{
						case 0x01:
							errorMessage = "ILLEGAL FUNCTION";
							break;

						case 0x02:
							errorMessage = "ILLEGAL DATA ADDRESS";
							break;

						case 0x03:
							errorMessage = "ILLEGAL DATA VALUE";
							break;

						case 0x04:
							errorMessage = "SLAVE DEVICE FAILURE";
							break;

						case 0x05:
							errorMessage = "ACKNOWLEDGE";
							break;

						case 0x06:
							errorMessage = "SLAVE DEVICE BUSY";
							break;

						case 0x07:
							errorMessage = "NEGATIVE ACKNOWLEDGE";
							break;

						case 0x08:
							errorMessage = "MEMORY PARITY ERROR";
							break;
					}
					return false;
				}
			}
			// The CRC is recomputed over the received bytes and compared byte by byte with the two
			// that arrived.
			byte[] crc = ProtocolDefinitions.CalculateCrc(CheckFrame);
			if (crc[0] != errorCheck[0] || crc[1] != errorCheck[1])
			{
				errorMessage = request + ": CRC Hatası";
				return false;
			}
			return true;
		}
		protected ProtocolDataUnit pdu = new ProtocolDataUnit();
		
		public string ErrorMessage
		{
			get
			{
				return errorMessage;
			}
		}

		public override string ToString()
		{
			return(BitConverter.ToString(Packet).Replace('-',' '));
		}
	}
}
