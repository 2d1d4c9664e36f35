using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>One parameter of a procedure call; Value is null for NULL, IsDefault when the client sent none.</summary>
    public class RpcParameter
    {
        public string Name;
        public object Value;
        public bool IsDefault;
    }

    /// <summary>
    /// An RPC request as System.Data.SqlClient sends a stored-procedure call: ALL_HEADERS, the
    /// procedure's name, option flags, then each parameter as name, status, TYPE_INFO and value.
    /// Only the types that the client sends for int, varchar, nvarchar, text and datetime
    /// parameters are read.
    /// </summary>
    public class RpcRequest
    {
        private const byte StatusDefault = 0x02;
        private static readonly DateTime _dteBase = new DateTime(1900, 1, 1);

        public string ProcedureName;
        public List<RpcParameter> Parameters = new List<RpcParameter>();

        private readonly BinaryReader _objReader;
        private readonly Encoding _objCodePage;

        private RpcRequest(byte[] bytBody)
        {
            _objReader = new BinaryReader(new MemoryStream(bytBody));
            _objCodePage = Encoding.GetEncoding(TokenWriter.CodePage);
        }

        public static RpcRequest Parse(byte[] bytBody)
        {
            RpcRequest objRequest = new RpcRequest(bytBody);
            objRequest.Read();
            return objRequest;
        }

        private void Read()
        {
            Stream objStream = _objReader.BaseStream;
            uint intHeadersLength = _objReader.ReadUInt32();
            // ALL_HEADERS is skipped whole, so a transaction descriptor sent by the client is
            // ignored and the call is not tied to the client's transaction as it would be on SQL
            // Server.
            objStream.Position = intHeadersLength;

            ushort intNameLength = _objReader.ReadUInt16();
            ProcedureName = Encoding.Unicode.GetString(_objReader.ReadBytes(intNameLength * 2));
            _objReader.ReadUInt16();

            while (objStream.Position < objStream.Length)
            {
                byte bytNameLength = _objReader.ReadByte();
                RpcParameter objParam = new RpcParameter();
                objParam.Name = Encoding.Unicode.GetString(_objReader.ReadBytes(bytNameLength * 2));
                // Of the status bits only the default one is kept. An output parameter is treated
                // as input only and its value is never returned, unlike on SQL Server.
                objParam.IsDefault = (_objReader.ReadByte() & StatusDefault) != 0;
                objParam.Value = ReadValue();
                Parameters.Add(objParam);
            }
        }

        private object ReadValue()
        {
            byte bytType = _objReader.ReadByte();
            switch (bytType)
            {
                case 0x26: // INTN
                {
                    _objReader.ReadByte();
                    return _objReader.ReadByte() == 0 ? null : _objReader.ReadInt32();
                }
                case 0x6F: // DATETIMN
                {
                    _objReader.ReadByte();
                    byte bytLength = _objReader.ReadByte();
                    if (bytLength == 0)
                    {
                        return null;
                    }
                    int intDays = _objReader.ReadInt32();
                    uint intTicks = _objReader.ReadUInt32();
                    return _dteBase.AddDays(intDays).AddTicks((long)Math.Round(intTicks * 100000.0 / 3.0));
                }
                case 0xA7: // BIGVARCHAR
                case 0xE7: // NVARCHAR
                {
                    ushort intMaxLength = _objReader.ReadUInt16();
                    // The collation sent with a varchar parameter is skipped and the bytes are
                    // decoded with the fixed code page, whereas SQL Server decodes them with the
                    // collation given.
                    _objReader.ReadBytes(5);
                    Encoding objEncoding = bytType == 0xE7 ? Encoding.Unicode : _objCodePage;
                    byte[] bytValue = intMaxLength == 0xFFFF ? ReadPlp() : ReadShortLengthBytes();
                    return bytValue == null ? null : objEncoding.GetString(bytValue);
                }
                case 0x23: // TEXT
                {
                    _objReader.ReadUInt32();
                    _objReader.ReadBytes(5);
                    uint intLength = _objReader.ReadUInt32();
                    if (intLength == 0xFFFFFFFF)
                    {
                        return null;
                    }
                    byte[] bytValue = _objReader.ReadBytes((int)intLength);
                    return _objCodePage.GetString(bytValue);
                }
                default:
                    throw new NotSupportedException("parameter type 0x" + bytType.ToString("X2") + " is not supported");
            }
        }

        private byte[] ReadShortLengthBytes()
        {
            ushort intLength = _objReader.ReadUInt16();
            return intLength == 0xFFFF ? null : _objReader.ReadBytes(intLength);
        }

        // A partially length-prefixed value: a total length (all ones for NULL), then chunks,
        // each with its own length, up to a chunk of length 0.
        private byte[] ReadPlp()
        {
            ulong intTotal = _objReader.ReadUInt64();
            if (intTotal == ulong.MaxValue)
            {
                return null;
            }
            MemoryStream objValue = new MemoryStream();
            while (true)
            {
                uint intChunk = _objReader.ReadUInt32();
                if (intChunk == 0)
                {
                    return objValue.ToArray();
                }
                objValue.Write(_objReader.ReadBytes((int)intChunk), 0, (int)intChunk);
            }
        }
    }
}
