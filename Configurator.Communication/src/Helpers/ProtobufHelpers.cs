/*
 * Splits a list of repeated items across as many protobuf messages as needed, so that each
 * message's serialized size stays within a limit. Each chunk is found by filling the repeated
 * field and halving the candidate list until CalculateSize fits. The chunks are then placed into
 * the first message and into fresh ones from createMessage. The method is an iterator, so nothing
 * runs, not even argument checks, until enumeration starts.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Configurator.Communication.Helpers;

internal static class ProtobufHelpers
{

    /// <summary>
    /// Empty input yields one message with an empty repeated field. Otherwise each yielded message
    /// holds one chunk, and only the first reuses the originally created instance.
    /// </summary>
    public static IEnumerable<TMessage> SplitToMultipleMessagesByMaxSerializedSize<TMessage, TRepeated>(
        Func<TMessage> createMessage,
        Func<TMessage, RepeatedField<TRepeated>> getRepeatedField,
        IEnumerable<TRepeated> items,
        int maxMessageSize)
        where TMessage : IMessage
    {
        EnsureThat.EnsureArg6.IsNotNull(createMessage, null, nameof(createMessage));
        EnsureThat.EnsureArg6.IsNotNull(getRepeatedField, null, nameof(getRepeatedField));
        EnsureThat.EnsureArg6.IsNotNull(items, null, nameof(items));
        // A floor of 16 bytes keeps the empty message within the limit, so halving down to zero
        // items is always detected as "too big".
        EnsureThat.EnsureArg6.IsGte(maxMessageSize, 16, null, nameof(maxMessageSize)); // Make sure we have some space, minimum message size is 5, 16 should be plenty
        TMessage message = createMessage();
        var field = getRepeatedField(message);
        var itemsChunks = new List<List<TRepeated>>();
        var remainingItems = items.ToList();
        while (remainingItems.Count > 0)
        {
            // For example, with 10 items where all 10 are too large but 5 fit, the chunk is the
            // first 5 and the next pass starts at item 6.
            var itemsThatFit = TakeItemsToFitMessageSize(message, field, remainingItems, maxMessageSize);
            // Empty only when even a single item exceeds the limit.
            if (itemsThatFit.Count == 0)
            {
                throw new ArgumentOutOfRangeException(
                    $"Item at position {items.Count() - remainingItems.Count} is too big to serialize with message size limit {maxMessageSize}");
            }

            itemsChunks.Add(itemsThatFit);
            // Moves past the items just placed.
            remainingItems = remainingItems.GetRange(itemsThatFit.Count, remainingItems.Count - itemsThatFit.Count);
        }

        // The sizing runs leave the last tried items in the first message, so it is emptied before
        // it gets its own chunk.
        field.Clear(); // Prepare original message for reuse

        if (itemsChunks.Count == 0)
        {
            yield return message; // Return empty message
        }
        else
        {
            foreach (var chunk in itemsChunks)
            {
                // Compared by reference, so only the first chunk goes into the original message.
                if (!ReferenceEquals(chunk, itemsChunks[0]))
                {
                    // Create new message
                    message = createMessage();
                    field = getRepeatedField(message);
                }

                field.AddRange(chunk);
                yield return message;
            }
        }
    }

    /// <summary>
    /// Leaves repeatedField holding the returned items. Halving keeps a prefix, so a chunk can be
    /// smaller than the most that would fit. Recursion depth grows with log2 of the item count.
    /// </summary>
    private static List<TRepeated> TakeItemsToFitMessageSize<TRepeated>(
        IMessage message,
        RepeatedField<TRepeated> repeatedField,
        List<TRepeated> items,
        int maxMessageSize)
    {
        repeatedField.Clear();
        repeatedField.AddRange(items);
        if (message.CalculateSize() <= maxMessageSize)
        {
            return items; // We fit
        }

        // Halves with integer division, so 1 item becomes 0; an empty list fits and is returned,
        // and the caller treats that as an error.
        return TakeItemsToFitMessageSize(
            message,
            repeatedField,
            items.GetRange(0, items.Count / 2),
            maxMessageSize);
    }
}
