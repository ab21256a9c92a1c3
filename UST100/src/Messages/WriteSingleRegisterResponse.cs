/*
 * Parses a received Modbus write-single-register reply into slave address, function code, four
 * data bytes and a trailing two-byte CRC, then checks it against the request that produced it. The
 * check reports a timeout, then any exception code, then a CRC mismatch, returning true only when
 * none applies.
 */
using CommLib.Messages;

namespace UST100.Messages
{
	public class WriteSingleRegisterResponse : ApplicationDataUnit
	{
		/// <summary>
		/// Needs at least six bytes or indexing throws; the CRC is always read from the last two
		/// bytes, so an 8-byte reply uses bytes 6 and 7.
		/// </summary>
		public WriteSingleRegisterResponse(byte[] gelen)
		{
			slaveAddress = gelen[0];
			pdu.FunctionCode = gelen[1];
			pdu.Frame.AddByte(gelen[2]);
			pdu.Frame.AddByte(gelen[3]);
			pdu.Frame.AddByte(gelen[4]);
			pdu.Frame.AddByte(gelen[5]);
			errorCheck = new byte[2]{gelen[gelen.Length-2],gelen[gelen.Length-1]};
			messageLength = CheckFrame.Length + 2;
		}

		public bool IsValidForRequest(ApplicationDataUnit request)
		{
			if ((Packet[0] == 0) && (Packet.Length != 0))
			{
				errorMessage = "Write Timeout Error";
				return false;
			}
			else
			{
				// An exception reply echoes the request's function code plus 0x80, e.g. 0x06
				// becomes 0x86, and carries its code in the first data byte.
				if (pdu.FunctionCode == request.Packet[1] + 0x80)
				{
					// Codes outside 1–8 fall through to the CRC check.
					if ((pdu.Frame.Data[0] > 0) && (pdu.Frame.Data[0] < 0x9))
					{
						switch (pdu.Frame.Data[0])
						{
							case 1:
								errorMessage = "ILLEGAL FUNCTION";
								break;

							case 2:
								errorMessage = "ILLEGAL DATA ADDRESS";
								break;

							case 3:
								errorMessage = "ILLEGAL DATA VALUE";
								break;

							case 4:
								errorMessage = "SLAVE DEVICE FAILURE";
								break;

							case 5:
								errorMessage = "ACKNOWLEDGE";
								break;

							case 6:
								errorMessage = "SLAVE DEVICE BUSY";
								break;

							case 7:
								errorMessage = "NEGATIVE ACKNOWLEDGE";
								break;

							case 8:
								errorMessage = "MEMORY PARITY ERROR";
								break;
						}
						return false;
					}
				}
				// This local shadows the field, so the comparison below uses this.errorCheck for
				// the received bytes.
				byte[] errorCheck = ProtocolDefinitions.CalculateCrc(CheckFrame);
				if ((errorCheck[0] != this.errorCheck[0]) || (errorCheck[1] != this.errorCheck[1]))
				{
					errorMessage = "Write single register CRC Hatası";
					return false;
				}
				else return true;
			}
		}
	}
}
