/*
 * Turns poker network messages into bytes and back again. ReadHeader fills a ProtocolHeader from
 * the framing fields. ReadBody then uses that header's options to inflate the body if it is
 * compressed, skip a session string, decode the parameter list and copy any leftover bytes into a
 * blob for a ReadOnlyNetMsg. Write lays out zeroed framing fields first, then emits the session id
 * and parameters, and finally seeks back to fill in the length, the id, their complements and the
 * option bits. The connection's feature flags decide both the binary-versus-string parameter
 * encoding and whether an options byte is read, so both peers must agree on them.
 */
namespace TORRILOR.Net.Impl
{
    using System;
    using System.IO;
    using TORRILOR.Util;
    using TORRILOR.IO.Buffers;
    using System.IO.Compression;

    // defines the msg protocol serializer
    public static class NetMsgSerializeHelper
    {
        #region IN

        /// <summary>
        /// With bPreample false, Length keeps whatever the ref header already held, and the
        /// keep-alive test still applies to it. A keep-alive returns before any ident is read.
        /// Every failure, including the mismatch exceptions raised here, reaches the caller wrapped
        /// in ProtocolException.
        /// </summary>
        internal static void ReadHeader(PokerNetConnection connection, BinaryReader reader, ref ProtocolHeader header, bool bPreample, bool bIdent)
        {
            try
            {
                if (bPreample)
                {
                    header.Preample.Length = reader.ReadUInt16();
                    header.Preample.LengthCheck = reader.ReadUInt16();
                }

                // keep alive msg? drop it, we don't need to read it
                if (header.Preample.Length == 0xface)
                    return;

                // Each check word must be the bitwise complement of its value: a length of 0x0010
                // must come with 0xFFEF.
                if (bPreample && header.Preample.LengthCheck != (ushort)(header.Preample.Length ^ 0xffff))
                    throw new InvalidDataException("Msg length check value mismatch");

                if (bIdent)
                {
                    header.Ident.MsgId = reader.ReadUInt16();
                    header.Ident.MsgIdCheck = reader.ReadUInt16();

                    if (header.Ident.MsgIdCheck != (ushort)(header.Ident.MsgId ^ 0xffff))
                        throw new InvalidDataException("Msg id check value mismatch");

                    // When this byte is not read, Options keeps its earlier value in the ref
                    // header, so the caller must supply a header whose Options is already set.
                    if ((ushort)PokerMsg.ServerSessionKey != header.Ident.MsgId && connection.HasFeature(ProtocolFeature.MessageOptions))
                        header.Ident.Options = reader.ReadByte();
                }
            }
            catch (Exception e)
            {
                throw new ProtocolException("Failed to read msg header", e);
            }
        }

        /// <summary>
        /// Options must hold the byte read by ReadHeader, because it chooses compression, session
        /// skipping and the lookup-table flag. The header's Length is used as an end position only
        /// when the body is not compressed.
        /// </summary>
        internal static IMsgReadable ReadBody(PokerNetConnection connection, ref ProtocolHeader header, BinaryReader reader)
        {
            int param_count = 0;
            long end_pos = 0;

            if (0 < (header.Ident.Options & (byte)ProtocolOption.UseDeflateCompression))
            {
                // read inflated buffer length
                ushort unpack_length = reader.ReadUInt16();
                // The pooled buffer gets one more byte than the declared inflated length.
                BitBuffer unpacked_buffer = connection.BufferPool.Create(unpack_length+1);

                // Only this start position is remembered, so the stream can be rewound when the
                // two bytes read next do not match. If the first byte differs, the second is never
                // read.
                long buffer_start = reader.BaseStream.Position;

                // skip an optional zlib header
                if (reader.ReadByte() != 0x58 || reader.ReadByte() != 0x85)
                {
                    // no zlib header, rewind to the start of the data
                    reader.BaseStream.Position = buffer_start;
                }

                // Passing true keeps the connection's underlying stream open after the inflater is
                // disposed.
                using (DeflateStream dec_stream =
                    new DeflateStream(reader.BaseStream, CompressionMode.Decompress, true))
                {

                    int testLength = (int)unpack_length;
                    int actLength = StreamUtil.BlindCopyTo(dec_stream, unpacked_buffer, testLength);
                    // The inflated size must equal the declared size exactly; a shorter or longer
                    // result aborts the read.
                    if (actLength != testLength)
                        throw new ApplicationException("Decompression Failed");
                }
                unpacked_buffer.Position = 0;
                // From here on, every read comes from the inflated buffer, and end_pos counts from
                // its start.
                reader = unpacked_buffer.Reader;
                
                // pass off for further processing
                end_pos = unpack_length;
            }
            else
            {
                // In this case end_pos is compared with the raw stream's own position.
                end_pos = header.Preample.Length;
            }

            // A session id is present, skip it.
            if ((header.Ident.Options & (byte)ProtocolOption.UseSessions) > 0)
                reader.ReadString();

            // after 1 byte is no. of params followed by param data
            param_count = reader.ReadByte();
            // The count is one byte, so a message carries at most 255 parameters, and zero gives
            // an empty array.
            IMsgParameter[] param_list = new IMsgParameter[param_count];

            if (connection.HasFeature(ProtocolFeature.ReadBinaryParameters))
            {
                // read body
                for (byte i = 0; i < param_count; i++)
                {
                    // get type and optional flags of param
                    byte paramFlag = reader.ReadByte();

                    // A key/value parameter stores its value first and its key after it, the same
                    // order Write uses, so the two sides must stay in step.
                    if ((paramFlag & (byte)MsgParamType.KeyValue) > 0)
                    {
                        KeyValueMsgParameter p = new KeyValueMsgParameter();
                        p.Value = ReadSingleParam(reader, paramFlag);
                        p.Key = reader.ReadByte();

                        param_list[i] = p;
                    }
                    else if ((paramFlag & (byte)MsgParamType.StringKeyValue) > 0)
                    {
                        StringKeyValueMsgParameter p = new StringKeyValueMsgParameter();
                        p.Value = ReadSingleParam(reader, paramFlag);
                        p.Key = reader.ReadString();

                        param_list[i] = p;
                    }
                    else
                    {
                        // An unrecognised type code leaves a null in this slot, and reading
                        // continues with the next flag byte.
                        param_list[i] = ReadSingleParam(reader, paramFlag);
                    }
                }
            }
            else
            {
                // read body, strings only
                for (byte i = 0; i < param_count; i++)
                    param_list[i] = new StringMsgParameter(reader.ReadString());
            }

            // Anything left between the end of the parameters and end_pos is treated as a raw
            // binary blob, copied into a pooled buffer. If nothing is left, the blob stays null.
            BitBuffer blob = null;
            // Remainder of blob must be binary
            if (reader.BaseStream.Position < end_pos)
            {
                int buff_len = (int)(end_pos -
                    reader.BaseStream.Position);

                DebugUtil.Assert(buff_len > 0, "unexpected buffer size");
                
                blob = connection.BufferPool.Create(buff_len);
                blob.Write(reader.BaseStream, buff_len);
            }

            // create the new msg
            ReadOnlyNetMsg msg = new ReadOnlyNetMsg(
                connection, // sender
                (PokerMsg)header.Ident.MsgId,  // id
                param_list, // param
                blob); // binary blob

            // use a lookup table to avoid readstring alloc?
            msg.UsesLookupTable = (header.Ident.Options & (byte)ProtocolOption.UseLookupTable) > 0;
            
            return msg;
        }

        private static IMsgParameter ReadSingleParam(BinaryReader reader, byte paramFlag)
        {
            // Only the low six bits pick the type, so flag bits above them, such as the key/value
            // markers, do not affect the switch.
            MsgParamType type = (MsgParamType)(byte)(paramFlag & 0x3f);

            switch (type)
            {
                case MsgParamType.String:
                    return new StringMsgParameter(reader.ReadString());
                case MsgParamType.Byte:
                    return new SByteMsgParameter(reader.ReadSByte());
                case MsgParamType.UByte:
                    return new ByteMsgParameter(reader.ReadByte());
                case MsgParamType.Integer16:
                    return new Int16MsgParameter(reader.ReadInt16());
                case MsgParamType.UInteger16:
                    return new UInt16MsgParameter(reader.ReadUInt16());
                case MsgParamType.Integer32:
                    return new Int32MsgParameter(reader.ReadInt32());
                case MsgParamType.UInteger32:
                    return new UInt32MsgParameter(reader.ReadUInt32());
                case MsgParamType.Integer64:
                    return new Int64MsgParameter(reader.ReadInt64());
                case MsgParamType.UInteger64:
                    return new UInt64MsgParameter(reader.ReadUInt64());
                case MsgParamType.BooleanTrue:
                    return new BoolMsgParameter(true);
                case MsgParamType.BooleanFalse:
                    return new BoolMsgParameter(false);
                case MsgParamType.TimeStamp:
                    // The three date bytes are big-endian and hold a 14-bit year, a 4-bit month
                    // and a 6-bit day. Year 100, month 2, day 3 arrives as 0x01 0x90 0x83, so dt =
                    // 0x019083; the year is 0x19000 >> 10 = 100, the month is 0x80 >> 6 = 2 and
                    // the day is 3. Hour, minute and second then follow as one byte each.
                    int dt = (reader.ReadByte() << 16) | (reader.ReadByte() << 8) | (reader.ReadByte());

                    int year = (dt & 0xfffc00) >> 10;
                    int month = (dt & 960) >> 6;
                    int day = dt & 0x3f;

                    byte hour = reader.ReadByte();
                    byte min = reader.ReadByte();
                    byte second = reader.ReadByte();

                    return new DateTimeMsgParameter(new DateTime(year, month, day, hour, min, second));
                case MsgParamType.Single:
                    return new SingleMsgParameter(reader.ReadSingle());
                case MsgParamType.Double:
                    return new DoubleMsgParameter(reader.ReadDouble());

                // special values
                case MsgParamType.Null:
                    // Null decodes to an empty string, so a null or empty parameter that was
                    // written comes back as an empty StringMsgParameter.
                    return new StringMsgParameter(string.Empty);

                // Zero and One carry no payload bytes; the flag alone gives the value.
                case MsgParamType.Zero:
                    return new ByteMsgParameter((byte)0);

                case MsgParamType.One:
                    return new ByteMsgParameter((byte)1);
            }

            // unknown type
            return null;
        }
        #endregion
        
        #region OUT

        /// <summary>
        /// Only WriteOnlyNetMsg can be serialized; every other IMsg is rejected.
        /// </summary>
        internal static void Write(
            PokerNetConnection connection, IMsg msg, BinaryWriter writer)
        {
            WriteOnlyNetMsg writeOnlyMsg = msg as WriteOnlyNetMsg;
            if (writeOnlyMsg != null)
                Write(connection, writeOnlyMsg, writer);
            else
                throw new InvalidOperationException("unknown msg type");
        }

        private static void Write(
            PokerNetConnection connection, WriteOnlyNetMsg msg, BinaryWriter writer)
        {
            // Eight zero bytes and a zero option byte act as placeholders for the length, the id,
            // their complements and the options. They are overwritten once the body size is known.
            long preambleStart = writer.BaseStream.Position;
            byte utilBuffer = 0;

            // preamble
            writer.Write((ushort)0);
            writer.Write((ushort)0);

            // The length written later counts every byte after this point, including the id words,
            // the option byte, the session id and the parameters.
            long lengthPosition = writer.BaseStream.Position;

            // header
            writer.Write((ushort)0);
            writer.Write((ushort)0);
            writer.Write((byte)0);

            // write session id (if present)
            if (!string.IsNullOrEmpty(msg.SessionID))
            {
                // The UseSessions bit recorded here tells ReadBody to skip the session string.
                utilBuffer |= (byte)ProtocolOption.UseSessions;
                writer.Write(msg.SessionID);
            }

            // write params count
            writer.Write((byte)msg.Parameters.Count);

            // Parameters are written with type bytes only when the connection has
            // WriteBinaryParameters; otherwise each becomes a plain string.
            if (connection.HasFeature(ProtocolFeature.WriteBinaryParameters))
            {
                // write params
                for (int i = 0; i < msg.ParamCount; i++)
                {
                    IMsgParameter param = msg.Parameters[i];

                    // A null parameter becomes a single Null type byte with no payload.
                    if (param == null)
                        writer.Write(unchecked((byte)MsgParamType.Null));
                    else if (param is KeyValueMsgParameter)
                    {
                        KeyValueMsgParameter keyVal = (KeyValueMsgParameter)param;
                        // The KeyValue bit is ORed into the value's type byte, and the key follows
                        // the value.
                        WriteSingleParam(connection, keyVal.Value, writer, (byte)MsgParamType.KeyValue);
                        writer.Write(keyVal.Key);
                    }
                    else if (param is StringKeyValueMsgParameter)
                    {
                        StringKeyValueMsgParameter strKeyVal = (StringKeyValueMsgParameter)param;
                        WriteSingleParam(connection, strKeyVal.Value, writer, (byte)MsgParamType.StringKeyValue);
                        writer.Write(strKeyVal.Key);
                    }
                    else
                    {
                        // parameter types is given here
                        WriteSingleParam(connection, param, writer, 0);
                    }
                }
            }
            else
            {
                foreach (IMsgParameter param in msg.Parameters)
                    writer.Write(param == null ? string.Empty : param.ToString());
            }

            // The length is cast to ushort, so the body after the preamble must stay under 65536
            // bytes to be framed correctly.
            long headerSize = writer.BaseStream.Position - lengthPosition;

            // jump back and re-write length & option
            writer.BaseStream.Position = preambleStart;
            writer.Write((ushort)headerSize);
            writer.Write((ushort)(((ushort)headerSize) ^ (ushort)0xffff));
            writer.Write((ushort)(int)msg.MsgID);
            writer.Write((ushort)(((ushort)(int)msg.MsgID) ^ (ushort)0xffff));
            writer.Write(utilBuffer);
            // The stream is left at the start of this message, not after it.
            writer.BaseStream.Position = preambleStart;
        }

        /// <summary>
        /// typeOr supplies flag bits, such as KeyValue or StringKeyValue, that are merged into the
        /// type byte so the reader can tell how to read the key.
        /// </summary>
        private static void WriteSingleParam(
            PokerNetConnection connection, IMsgParameter p, BinaryWriter writer, byte typeOr)
        {
            // avoid boxing
            object rawValue = p.RawValue;

            if (rawValue == null)
                writer.Write((byte)(typeOr | (byte)MsgParamType.Null));
            else if (rawValue is string)
            {
                if (string.IsNullOrEmpty((string)rawValue))
                    writer.Write((byte)(typeOr | (byte)MsgParamType.Null));
                else
                {
                    writer.Write((byte)(typeOr | (byte)MsgParamType.String));
                    writer.Write(rawValue.ToString());
                }
            }
            else if (rawValue is bool)
            {
                writer.Write((byte)(typeOr | ((bool) rawValue ?
                    (byte)MsgParamType.BooleanTrue : (byte)MsgParamType.BooleanFalse)));
            }
            else if (rawValue is int)
            {
                int iVal = (int)rawValue;

                // Integers get the smallest encoding that fits. 0 or 1 are sent as a bare Zero or
                // One, -5 as Byte plus one byte, 200 as Integer16 plus two bytes, and 70000 as
                // Integer32.
                if (iVal == 0)
                    writer.Write((byte)(typeOr | (byte)MsgParamType.Zero));
                else if (iVal == 1)
                    writer.Write((byte)(typeOr | (byte)MsgParamType.One));
                else if (iVal <= sbyte.MaxValue && iVal >= sbyte.MinValue)
                {
                    writer.Write((byte)(typeOr | (byte)MsgParamType.Byte));
                    writer.Write((sbyte)iVal);
                }
                else if (iVal <= short.MaxValue && iVal >= short.MinValue)
                {
                    writer.Write((byte)(typeOr | (byte)MsgParamType.Integer16));
                    writer.Write((short)iVal);
                }
                else
                {
                    writer.Write((byte)(typeOr | (byte)MsgParamType.Integer32));
                    writer.Write(iVal);
                }
            }
            else if (rawValue is uint)
            {
                uint iVal = (uint)rawValue;

                // Unsigned values follow the same ladder with the unsigned types, so 300 is sent
                // as UInteger16.
                if (iVal == 0)
                    writer.Write((byte)(typeOr | (byte)MsgParamType.Zero));
                else if (iVal == 1)
                    writer.Write((byte)(typeOr | (byte)MsgParamType.One));
                else if (iVal <= byte.MaxValue && iVal >= byte.MinValue)
                {
                    writer.Write((byte)(typeOr | (byte)MsgParamType.UByte));
                    writer.Write((byte)iVal);
                }
                else if (iVal <= ushort.MaxValue && iVal >= ushort.MinValue)
                {
                    writer.Write((byte)(typeOr | (byte)MsgParamType.UInteger16));
                    writer.Write((ushort)iVal);
                }
                else
                {
                    writer.Write((byte)(typeOr | (byte)MsgParamType.UInteger32));
                    writer.Write(iVal);
                }
            } 
            else if (rawValue is decimal)
            {
                decimal decVal = (decimal)rawValue;

                // Decimals other than 0 and 1 are sent as invariant-culture text with at most four
                // decimals, so 1.23456 becomes "1.2346".
                if (decVal.Equals(decimal.Zero))
                    writer.Write((byte)(typeOr | (byte)MsgParamType.Zero));
                else if (decVal.Equals(decimal.One))
                    writer.Write((byte)(typeOr | (byte)MsgParamType.One));
                else
                {
                    // sent as string
                    writer.Write((byte)(typeOr | (byte)MsgParamType.String));
                    writer.Write(decVal.ToString("#0.####", System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            else if (rawValue is DateTime)
            {
                // write type
                writer.Write((byte)(typeOr | (byte)MsgParamType.TimeStamp));

                DateTime tStamp = (DateTime)rawValue;
                uint dt = 0;
                
                // construct date (3 bytes) -> 14 bits (year) + 4 bits (month) + 6 bits (day)
                dt |= (uint)(tStamp.Year << 10);    // 14 bits
                dt |= (uint)(tStamp.Month << 6);    // 4 bits
                dt |= (uint)(tStamp.Day);           // 6 bits

                // write first 24 bits (3 bytes)
                writer.Write((byte)((0xff0000U & dt) >> 16));
                writer.Write((byte)((0xff00U & dt) >> 8));
                writer.Write((byte)(0xffU & dt));

                // write rest (3 bytes) 
                writer.Write((byte)tStamp.Hour);
                writer.Write((byte)tStamp.Minute);
                writer.Write((byte)tStamp.Second);
            }
            else if (rawValue is byte)
            {
                // treat byte as special case
                writer.Write((byte)(typeOr | (byte)MsgParamType.UByte));
                // A byte always uses UByte, even for 0 and 1.
                writer.Write((byte)rawValue);
            }
            else
            {
                // all other type get's serialized to string
                writer.Write((byte)(typeOr | (byte)MsgParamType.String));
                // Unmatched types such as long, double or float are also sent as invariant-culture
                // text here, not with the numeric codes the reader can decode.
                writer.Write(System.Convert.ToString(rawValue, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        #endregion
    }
}
