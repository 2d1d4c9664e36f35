using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace SqlServerStandIn
{
    /// <summary>One client message: the packet type of its first packet and its joined data.</summary>
    public class TdsMessage
    {
        public byte Type;
        public byte[] Body;
    }

    /// <summary>
    /// Reads and writes TDS messages on one connection. A message spans packets of an 8-byte header
    /// (type, status, big-endian length, SPID, packet id, window); the last packet has the
    /// end-of-message status bit. Other status bits (such as the reset of a pooled connection) need
    /// nothing here: no state is kept between calls.
    /// </summary>
    public class TdsConnection
    {
        public const byte Rpc = 0x03;
        public const byte Reply = 0x04;
        public const byte Login7 = 0x10;
        public const byte PreLogin = 0x12;
        private const byte EndOfMessage = 0x01;
        private const int MaxPacketSize = 4096;

        private readonly NetworkStream _objStream;

        public TdsConnection(NetworkStream objStream)
        {
            _objStream = objStream;
        }

        /// <summary>Gives the next whole message, or null when the client has closed the connection.</summary>
        public async Task<TdsMessage> ReadMessageAsync()
        {
            MemoryStream objBody = new MemoryStream();
            byte[] bytHeader = new byte[8];
            TdsMessage objMessage = null;
            while (true)
            {
                if (!await ReadFullyAsync(bytHeader))
                {
                    return null;
                }
                int intLength = (bytHeader[2] << 8) | bytHeader[3];
                if (intLength < 8)
                {
                    throw new InvalidDataException("bad packet length " + intLength);
                }
                byte[] bytData = new byte[intLength - 8];
                if (!await ReadFullyAsync(bytData))
                {
                    return null;
                }
                if (objMessage == null)
                {
                    objMessage = new TdsMessage();
                    objMessage.Type = bytHeader[0];
                }
                objBody.Write(bytData, 0, bytData.Length);
                if ((bytHeader[1] & EndOfMessage) != 0)
                {
                    objMessage.Body = objBody.ToArray();
                    return objMessage;
                }
            }
        }

        /// <summary>Sends a reply message, split into packets the client's buffer takes.</summary>
        public async Task WriteMessageAsync(byte[] bytReply)
        {
            int intOffset = 0;
            byte bytPacketID = 1;
            do
            {
                int intChunk = Math.Min(MaxPacketSize - 8, bytReply.Length - intOffset);
                bool blnLast = intOffset + intChunk == bytReply.Length;
                byte[] bytPacket = new byte[intChunk + 8];
                bytPacket[0] = Reply;
                bytPacket[1] = blnLast ? EndOfMessage : (byte)0;
                bytPacket[2] = (byte)((intChunk + 8) >> 8);
                bytPacket[3] = (byte)(intChunk + 8);
                bytPacket[5] = 0x34;
                bytPacket[6] = bytPacketID++;
                Buffer.BlockCopy(bytReply, intOffset, bytPacket, 8, intChunk);
                await _objStream.WriteAsync(bytPacket, 0, bytPacket.Length);
                intOffset += intChunk;
            }
            while (intOffset < bytReply.Length);
        }

        private async Task<bool> ReadFullyAsync(byte[] bytBuffer)
        {
            int intRead = 0;
            while (intRead < bytBuffer.Length)
            {
                int intCount = await _objStream.ReadAsync(bytBuffer, intRead, bytBuffer.Length - intRead);
                if (intCount == 0)
                {
                    return false;
                }
                intRead += intCount;
            }
            return true;
        }
    }
}
