/*
 * Renders protobuf messages as indented JSON with every string field named "key" replaced by
 * asterisks. Format works on a parsed copy of the message and walks all nested messages with an
 * explicit stack: singular fields, repeated items, map values and the set case of each oneof. It
 * masks each message as it pops it, then formats the copy with a formatter built once from a type
 * registry of the root request, root response and event messages.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalterex.Brirenex.ProtoMessages;
using Event = Jalterex.Brirenex.ProtoMessages.Event;

namespace Configurator.Communication.Brirenex
{
    public static class MessageSanitizer
    {
        private const string KeyFieldName = "key";
        /// <summary>
        /// Built once at type initialization and reused by every Format call.
        /// </summary>
        private static readonly JsonFormatter Formatter = InitFormatter();

        public static string Format(IMessage message)
        {
            // Serializing and parsing back yields a separate message, so the masking below changes
            // only this copy and never the caller's message.
            var parsedMessage = message.Descriptor.Parser.ParseFrom(message.ToByteArray());
            // An explicit stack replaces recursion; a message's children are pushed after it is
            // masked, so traversal order is depth-first but does not affect the result.
            var stack = new Stack<IMessage>();
            stack.Push(parsedMessage);

            while (stack.Count > 0)
            {
                var current = stack.Pop();

                var keyField = current.Descriptor.FindFieldByName(KeyFieldName);
                // Only a string-typed field can take the mask; a "key" field of any other type
                // keeps its value.
                if (keyField is not null && keyField.FieldType == FieldType.String)
                {
                    keyField.Accessor.SetValue(current, "*****");
                }

                // Only message-typed fields can hold further keys, so scalars are skipped. Fields
                // of a real oneof are left to ProcessOneOfField below, which visits only the case
                // that is set; proto3 optional fields have a synthetic oneof and pass this filter.
                foreach (var field in current.Descriptor.Fields.InFieldNumberOrder().Where(wh =>
                             wh.RealContainingOneof is null && wh.FieldType == FieldType.Message))
                {
                    if (field.IsMap)
                    {
                        ProcessMapField(field, current, stack);
                    }
                    else if (field.IsRepeated)
                    {
                        ProcessRepeatedField(field, current, stack);
                    }
                    else
                    {
                        if (field.Accessor.GetValue(current) is IMessage fldMessage)
                        {
                            stack.Push(fldMessage);
                        }
                    }
                }

                foreach (var oneofDescriptor in current.Descriptor.Oneofs)
                {
                    ProcessOneOfField(oneofDescriptor, current, stack);
                }
            }

            return Formatter.Format(parsedMessage);
        }

        private static void ProcessOneOfField(OneofDescriptor oneofDescriptor, IMessage current, Stack<IMessage> stack)
        {
            // Returns null when no case of the oneof is set, and then nothing is pushed; a set
            // case holding a scalar is skipped by the type test.
            var oneOfCaseField = oneofDescriptor.Accessor.GetCaseFieldDescriptor(current);
            if (oneOfCaseField?.Accessor.GetValue(current) is IMessage fldOneOfMessage)
            {
                stack.Push(fldOneOfMessage);
            }
        }

        private static void ProcessMapField(FieldDescriptor fieldDescriptor, IMessage current, Stack<IMessage> stack)
        {
            // Only map values are visited; map keys are never messages and are left as they are.
            if (fieldDescriptor.Accessor.GetValue(current) is IDictionary mapField)
            {
                foreach (DictionaryEntry item in mapField)
                {
                    if (item.Value is IMessage msg)
                    {
                        stack.Push(msg);
                    }
                }
            }
        }

        private static void ProcessRepeatedField(FieldDescriptor fieldDescriptor, IMessage current, Stack<IMessage> stack)
        {
            if (fieldDescriptor.Accessor.GetValue(current) is IList repeatedField)
            {
                foreach (var item in repeatedField)
                {
                    if (item is IMessage repeatedMessage)
                    {
                        stack.Push(repeatedMessage);
                    }
                }
            }
        }

        private static JsonFormatter InitFormatter()
        {
            TypeRegistry typeRegistry = TypeRegistry.FromMessages(
                RootRequest.Descriptor,
                RootResponse.Descriptor,
                Event.Descriptor
            );

            // The false argument leaves fields holding default values out of the output; the
            // registry lets Any fields packing these message types be expanded as JSON.
            var formatterSettings = new JsonFormatter.Settings(false, typeRegistry).WithIndentation("  ");
            return new JsonFormatter(formatterSettings);
        }
    }
}
