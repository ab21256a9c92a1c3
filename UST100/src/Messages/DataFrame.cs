/*
 * Growable byte buffer for PDU data. Bytes append in call order, and Data returns a new copy on
 * each read, so changing that copy leaves the frame as it was.
 */
using System.Collections.Generic;
using UST100.Messages;

namespace UST100.Messages
{
    public class DataFrame
    {
        private List<byte> data = new List<byte>();

        public void AddByte(byte addingByte)
        {
            data.Add(addingByte);
        }

        public void AddByte(byte[] addingByte)
        {
            data.AddRange(addingByte);
        }

        public byte[] Data
        {
            get { return data.ToArray(); }
        }
    }
}
