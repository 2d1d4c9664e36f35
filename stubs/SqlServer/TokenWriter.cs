using System;
using System.Data.Common;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Builds the data of the stand-in's replies as TDS tokens: the PRELOGIN answer, the login
    /// answer, result sets (COLMETADATA and ROW), DONE tokens with row counts, and ERROR tokens.
    /// </summary>
    public class TokenWriter
    {
        // The collation announced at login: LCID 0x0409, case-insensitive, sort id 52; its code page
        // is the one the client encodes varchar and text parameters with.
        public const int CodePage = 1252;
        private static readonly byte[] _bytCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime _dteBase = new DateTime(1900, 1, 1);

        private const ushort DoneMore = 0x0001;
        private const ushort DoneError = 0x0002;
        private const ushort DoneCount = 0x0010;
        private const ushort CommandSelect = 0x00C1;
        private const ushort CommandExecute = 0x00E0;

        private readonly MemoryStream _objData = new MemoryStream();
        private readonly BinaryWriter _objWriter;

        public TokenWriter()
        {
            _objWriter = new BinaryWriter(_objData);
        }

        public byte[] ToArray()
        {
            return _objData.ToArray();
        }

        /// <summary>PRELOGIN answer: a version and encryption not supported.</summary>
        public static byte[] PreLoginReply()
        {
            // Only version 15 and "encryption not supported" are announced; SQL Server also
            // answers with further options, such as instance and MARS.
            byte[][] bytOptions = { new byte[] { 15, 0, 0, 0, 0, 0 }, new byte[] { 0x02 } };
            byte[] bytTokens = { 0x00, 0x01 };
            TokenWriter objWriter = new TokenWriter();
            int intOffset = bytOptions.Length * 5 + 1;
            for (int i = 0; i < bytOptions.Length; i++)
            {
                objWriter._objWriter.Write(bytTokens[i]);
                objWriter.WriteBigEndian((ushort)intOffset);
                objWriter.WriteBigEndian((ushort)bytOptions[i].Length);
                intOffset += bytOptions[i].Length;
            }
            objWriter._objWriter.Write((byte)0xFF);
            foreach (byte[] bytOption in bytOptions)
            {
                objWriter._objWriter.Write(bytOption);
            }
            return objWriter.ToArray();
        }

        /// <summary>Login answer: LOGINACK for TDS 7.4, the collation, DONE.</summary>
        public static byte[] LoginReply()
        {
            TokenWriter objWriter = new TokenWriter();
            BinaryWriter objOut = objWriter._objWriter;
            string strProgName = "SQL Server stand-in";
            objOut.Write((byte)0xAD);
            objOut.Write((ushort)(1 + 4 + 1 + strProgName.Length * 2 + 4));
            objOut.Write((byte)0x01);
            objOut.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            objWriter.WriteByteString(strProgName);
            objOut.Write(new byte[] { 15, 0, 0, 0 });

            // Only the collation ENVCHANGE follows LOGINACK. SQL Server also sends database,
            // language and packet-size changes, so here the client keeps its own packet size and
            // its database is never confirmed.
            objOut.Write((byte)0xE3);
            objOut.Write((ushort)(1 + 1 + _bytCollation.Length + 1));
            objOut.Write((byte)0x07);
            objOut.Write((byte)_bytCollation.Length);
            objOut.Write(_bytCollation);
            objOut.Write((byte)0x00);

            objWriter.WriteDone(0xFD, 0, 0, 0);
            return objWriter.ToArray();
        }

        /// <summary>An ERROR token of class 16, then DONE with the error bit: the client throws SqlException.</summary>
        public static byte[] ErrorReply(string strMessage)
        {
            TokenWriter objWriter = new TokenWriter();
            BinaryWriter objOut = objWriter._objWriter;
            string strServer = "standin";
            objOut.Write((byte)0xAA);
            objOut.Write((ushort)(4 + 1 + 1 + 2 + strMessage.Length * 2 + 1 + strServer.Length * 2 + 1 + 4));
            // Every error gets number 50000, state 1 and class 16, with MariaDB's text and no
            // procedure name or line. SQL Server reports each error's own number, class and place.
            objOut.Write(50000);
            objOut.Write((byte)1);
            objOut.Write((byte)16);
            objOut.Write((ushort)strMessage.Length);
            objOut.Write(Encoding.Unicode.GetBytes(strMessage));
            objWriter.WriteByteString(strServer);
            objWriter.WriteByteString(string.Empty);
            objOut.Write(0);
            objWriter.WriteDone(0xFD, DoneError, 0, 0);
            return objWriter.ToArray();
        }

        /// <summary>
        /// One result set: COLMETADATA with nullable types (INTN for integers, DATETIMN for dates,
        /// nvarchar(max) for everything else), a ROW per record, then DONEINPROC with the row count.
        /// </summary>
        public void WriteResultSet(DbDataReader objReader)
        {
            int intColumns = objReader.FieldCount;
            char[] chrKinds = new char[intColumns];
            BinaryWriter objOut = _objWriter;
            objOut.Write((byte)0x81);
            objOut.Write((ushort)intColumns);
            for (int i = 0; i < intColumns; i++)
            {
                Type objType = objReader.GetFieldType(i);
                objOut.Write(0);
                objOut.Write((ushort)0x0001);
                if (objType == typeof(int))
                {
                    chrKinds[i] = 'i';
                    objOut.Write(new byte[] { 0x26, 4 });
                }
                else if (objType == typeof(long) || objType == typeof(ulong))
                {
                    chrKinds[i] = 'l';
                    objOut.Write(new byte[] { 0x26, 8 });
                }
                else if (objType == typeof(DateTime))
                {
                    chrKinds[i] = 'd';
                    objOut.Write(new byte[] { 0x6F, 8 });
                }
                else
                {
                    // Any column type other than int, long, ulong or DateTime, such as decimal,
                    // bool or bytes, reaches the client as nvarchar(max) text. SqlClient therefore
                    // gives a string where SQL Server would give the typed value.
                    chrKinds[i] = 's';
                    objOut.Write((byte)0xE7);
                    objOut.Write((ushort)0xFFFF);
                    objOut.Write(_bytCollation);
                }
                WriteByteString(objReader.GetName(i));
            }

            long intRows = 0;
            while (objReader.Read())
            {
                objOut.Write((byte)0xD1);
                for (int i = 0; i < intColumns; i++)
                {
                    WriteValue(chrKinds[i], objReader.IsDBNull(i) ? null : objReader.GetValue(i));
                }
                intRows++;
            }
            WriteDone(0xFF, (ushort)(DoneMore | DoneCount), CommandSelect, intRows);
        }

        /// <summary>End of a procedure call: DONEPROC with the affected rows, if any.</summary>
        public void WriteProcedureEnd(int intRecordsAffected)
        {
            WriteDone(0xFE, intRecordsAffected >= 0 ? DoneCount : (ushort)0, CommandExecute, Math.Max(intRecordsAffected, 0));
        }

        private void WriteValue(char chrKind, object objValue)
        {
            BinaryWriter objOut = _objWriter;
            if (chrKind == 's')
            {
                if (objValue == null)
                {
                    objOut.Write(ulong.MaxValue);
                    return;
                }
                byte[] bytText = Encoding.Unicode.GetBytes(Convert.ToString(objValue, System.Globalization.CultureInfo.InvariantCulture));
                objOut.Write((ulong)bytText.Length);
                if (bytText.Length > 0)
                {
                    objOut.Write((uint)bytText.Length);
                    objOut.Write(bytText);
                }
                objOut.Write(0u);
                return;
            }
            if (objValue == null)
            {
                objOut.Write((byte)0);
            }
            else if (chrKind == 'i')
            {
                objOut.Write((byte)4);
                objOut.Write(Convert.ToInt32(objValue));
            }
            else if (chrKind == 'l')
            {
                objOut.Write((byte)8);
                objOut.Write(objValue is ulong ? unchecked((long)(ulong)objValue) : Convert.ToInt64(objValue));
            }
            else
            {
                DateTime dteValue = (DateTime)objValue;
                int intDays = (dteValue.Date - _dteBase).Days;
                long intTicks = (long)Math.Round(dteValue.TimeOfDay.Ticks * 3.0 / 100000.0);
                objOut.Write((byte)8);
                objOut.Write(intDays);
                objOut.Write((uint)intTicks);
            }
        }

        private void WriteDone(byte bytToken, ushort intStatus, ushort intCommand, long intRows)
        {
            _objWriter.Write(bytToken);
            _objWriter.Write(intStatus);
            _objWriter.Write(intCommand);
            _objWriter.Write(intRows);
        }

        private void WriteByteString(string strValue)
        {
            _objWriter.Write((byte)strValue.Length);
            _objWriter.Write(Encoding.Unicode.GetBytes(strValue));
        }

        private void WriteBigEndian(ushort intValue)
        {
            _objWriter.Write((byte)(intValue >> 8));
            _objWriter.Write((byte)intValue);
        }
    }
}
