/*
 * Dumps protobuf bytes to the debug log field by field, naming each field from a message
 * descriptor where one matches. Debug starts a walk at indent zero and swallows any exception.
 * DebugProtobuf reads tags until the stream ends, sends length-delimited fields to
 * HandleLengthDelimitedField and sends the rest, apart from group markers, to
 * HandlePrimitiveField. Nested messages recurse into DebugProtobuf with a new stream over their
 * payload and one more indent level, two spaces each. Both handlers catch their own failures, so
 * one bad field logs a marked line rather than ending the dump.
 */
using System;
using System.Linq;
using System.Text;
using Configurator.Base;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Microsoft.Extensions.Logging;

namespace Configurator.Communication.Brirenex
{
    public static class ProtoDebugger
    {
        /// <summary>
        /// All output of this class goes through this logger at Debug level, so nothing shows
        /// unless that level is enabled for it.
        /// </summary>
        static readonly ILogger Logger = LoggingFacade.GetCurrentClassLogger();

        /// <summary>
        /// Entry point for bytes that failed to parse elsewhere. Any exception that escapes the
        /// walk, such as one from a truncated tag, ends the dump with a logged message and is never
        /// rethrown to the caller.
        /// </summary>
        public static void Debug(byte[] data, MessageDescriptor descriptor)
        {
            try
            {
                Logger.LogDebug("Disassembling faulty protobuf data for debugging");
                DebugProtobuf(new CodedInputStream(data), 0, descriptor);
            }
            catch (Exception e)
            {
                Logger.LogDebug(e, "Failed to debug protobuf data");
            }
        }

        static void DebugProtobuf(CodedInputStream input, int indent, MessageDescriptor descriptor)
        {
            var padding = new string(' ', indent * 2);

            // Each pass consumes one tag and then whatever the chosen handler reads for that
            // field.
            while (!input.IsAtEnd)
            {
                var tag = input.ReadTag();
                // A tag packs the field number above three wire-type bits: tag 10 is field 1 with
                // wire type 2 (length-delimited), and tag 8 is field 1 with wire type 0 (varint).
                var fieldNo = WireFormat.GetTagFieldNumber(tag);
                var wireType = WireFormat.GetTagWireType(tag);
                // Null when the descriptor has no field with this number. The log then shows a
                // placeholder type and an empty name, and both handlers fall to their default
                // branches.
                var fieldDesc = descriptor.FindFieldByNumber(fieldNo);
                Logger.LogDebug("{Pad}Field {FieldType} {FieldName} (#{FieldNo}) ({WireType}):", padding, fieldDesc?.FieldType.ToString() ?? "`Field descriptor not found`", fieldDesc?.Name, fieldNo, wireType.ToString());
                switch (wireType)
                {
                    case WireFormat.WireType.LengthDelimited:
                        HandleLengthDelimitedField(input, fieldDesc, indent);
                        break;
                    // Group markers are only logged and nothing after the tag is read here, so the
                    // fields inside a group come out as following fields at the same indent.
                    case WireFormat.WireType.StartGroup:
                    case WireFormat.WireType.EndGroup:
                        Logger.LogDebug("{Pad}  {Type}", padding, wireType.ToString());
                        break;
                    default:
                        HandlePrimitiveField(input, fieldDesc, wireType, padding);
                        break;
                }
            }
        }


        /// <summary>
        /// Takes the indent rather than the padding because a nested message needs indent + 1 for
        /// its recursive call.
        /// </summary>
        static void HandleLengthDelimitedField(CodedInputStream input, FieldDescriptor fieldDesc, int indent)
        {
            var padding = new string(' ', indent * 2);


            // ReadBytes consumes the length prefix and the whole payload, so the outer stream is
            // already past this field whatever the interpretation below does or throws.
            var rawBytes = input.ReadBytes().ToByteArray();

            Logger.LogDebug("{Pad}  Length: {ByteCount} bytes", padding, rawBytes.Length);




            try
            {
                switch (fieldDesc?.FieldType)
                {
                    case FieldType.Message:
                        // Parsed with a fresh stream over the payload only, so the nested loop
                        // ends at the payload's end. An exception inside it is caught below, and
                        // the outer message keeps going.
                        DebugProtobuf(new CodedInputStream(rawBytes), indent + 1, fieldDesc.MessageType);
                        break;
                    case FieldType.String:
                        // Raw bytes print as space-separated decimal values, e.g. "hi" appears
                        // with [104 105].
                        Logger.LogDebug("{Pad}  As string: \"{String}\" (Raw bytes: [{Bytes}])", padding, Parse(rawBytes), string.Join(" ", rawBytes));
                        break;
                    case FieldType.Bytes:
                        Logger.LogDebug("{Pad}  As bytes: [{Bytes}]", padding, string.Join(" ", rawBytes));
                        break;
                    default:
                        // Reached for unknown fields and for declared types with no branch here,
                        // such as packed repeated numbers, which arrive length-delimited.
                        Logger.LogDebug("!!!!!!{Pad}  Length delimited field of type {FieldType} not handled (Raw bytes: [{Bytes}])", padding, fieldDesc?.FieldType.ToString() ?? "`Field descriptor not found`", string.Join(" ", rawBytes));
                        break;
                }
            }
            catch
            {
                // BitConverter.ToString writes hyphen-separated hex pairs, e.g. 0A-FF.
                Logger.LogDebug("!!!!!{Pad}  Hex: {BytesAsHex} Failed to parse, dumping", padding, BitConverter.ToString(rawBytes));
            }
        }

        /// <summary>
        /// Reads the value by the declared field type, not by the wire type from the tag, which
        /// only appears in the log.
        /// </summary>
        static void HandlePrimitiveField(CodedInputStream input, FieldDescriptor fieldDesc, WireFormat.WireType wireType, string padding)
        {
            try
            {
                switch (fieldDesc?.FieldType)
                {
                    case FieldType.Enum:
                        {
                            var enumValue = input.ReadEnum();
                            // FindValueByNumber gives null for a number the enum does not define,
                            // so reading Name throws and the catch logs a failure. The varint
                            // itself has already been consumed by then.
                            var enumDesc = fieldDesc.EnumType.FindValueByNumber(enumValue);
                            Logger.LogDebug("{Pad}  Value: {EnumName} (#{EnumNumber})", padding, enumDesc.Name, enumValue);
                            break;
                        }
                    case FieldType.Bool:
                        {
                            var value = input.ReadBool();
                            Logger.LogDebug("{Pad}  Value: {Value}", padding, value.ToString());
                            break;
                        }
                    case FieldType.Double:
                        {
                            var value = input.ReadDouble();
                            Logger.LogDebug("{Pad}  Value: {Value}", padding, value);
                            break;
                        }
                    case FieldType.Float:
                        {
                            var value = input.ReadFloat();
                            Logger.LogDebug("{Pad}  Value: {Value}", padding, value);
                            break;
                        }
                    case FieldType.Fixed32:
                        {
                            var value = input.ReadFixed32();
                            // The hex placeholder uses format X, so 255 logs as 255 (0xFF).
                            Logger.LogDebug("{Pad}  Value: {ValueAsUInt32} (0x{ValueAsHex:X})", padding, value, value);
                            break;
                        }
                    case FieldType.Fixed64:
                        {
                            var value = input.ReadFixed64();
                            Logger.LogDebug("{Pad}  Value: {ValueAsUInt64} (0x{ValueAsHex:X})", padding, value, value);
                            break;
                        }
                    case FieldType.Int32:
                        {
                            var value = input.ReadInt32();
                            // For a negative int the X format shows two's complement, so -1 logs
                            // as 0xFFFFFFFF.
                            Logger.LogDebug("{Pad}  Value: {ValueAsInt32} (0x{ValueAsHex:X})", padding, value, value);
                            break;
                        }
                    case FieldType.Int64:
                        {
                            var value = input.ReadInt64();
                            Logger.LogDebug("{Pad}  Value: {ValueAsInt64} (0x{ValueAsHex:X})", padding, value, value);
                            break;
                        }
                    case FieldType.SFixed32:
                        {
                            var value = input.ReadSFixed32();
                            Logger.LogDebug("{Pad}  Value: {ValueAsInt32} (0x{ValueAsHex:X})", padding, value, value);
                            break;
                        }
                    case FieldType.SFixed64:
                        {
                            var value = input.ReadSFixed64();
                            Logger.LogDebug("{Pad}  Value: {ValueAsInt64} (0x{ValueAsHex:X})", padding, value, value);
                            break;
                        }
                    case FieldType.SInt32:
                        {
                            // ReadSInt32 undoes zigzag encoding, so wire value 1 logs as -1 and
                            // wire value 2 logs as 1.
                            var value = input.ReadSInt32();
                            Logger.LogDebug("{Pad}  Value: {ValueAsInt32} (0x{ValueAsHex:X})", padding, value, value);
                            break;
                        }
                    case FieldType.SInt64:
                        {
                            var value = input.ReadSInt64();
                            Logger.LogDebug("{Pad}  Value: {ValueAsInt64} (0x{ValueAsHex:X})", padding, value, value);
                            break;
                        }
                    case FieldType.UInt32:
                        {
                            var value = input.ReadUInt32();
                            Logger.LogDebug("{Pad}  Value: {ValueAsUInt32} (0x{ValueAsHex:X})", padding, value, value);
                            break;
                        }
                    case FieldType.UInt64:
                        {
                            var value = input.ReadUInt64();
                            Logger.LogDebug("{Pad}  Value: {ValueAsUInt64} (0x{ValueAsHex:X})", padding, value, value);
                            break;
                        }

                    default:
                        // SkipLastField uses the wire type of the tag just read to step over the
                        // value. This keeps the loop aligned for unknown fields and for declared
                        // types with no branch here.
                        input.SkipLastField();
                        Logger.LogDebug("!!!!!!{Pad}  {WireType} field of type {FieldType} not handled", padding, wireType.ToString(), fieldDesc?.FieldType.ToString() ?? "`Field descriptor not found`");
                        break;
                }
            }
            catch
            {
                Logger.LogDebug("!!!!!{Pad}  Failed to parse wire type {WireType}, field type {FieldType}", padding, wireType.ToString(), fieldDesc?.FieldType.ToString() ?? "`Field descriptor not found`");
            }
        }

        /// <summary>
        /// Encoding.UTF8 replaces invalid byte sequences with U+FFFD instead of throwing.
        /// </summary>
        private static string Parse(byte[] bytes)
        {
            if(bytes.Length == 0)
            {
                return string.Empty;
            }
            return Encoding.UTF8.GetString(bytes);
        }
    }

}
