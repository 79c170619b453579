/*
 * Reassembles a message that arrives split into a known number of numbered pieces. Pieces may be
 * added in any order and repeated; once every number from 0 to the expected count minus one is
 * present, GetJoinedMessage concatenates them in piece order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Configurator.Communication.Brirenex
{
    public class MultipartMessage
    {
        private readonly ushort _expectedPieces;
        private readonly Dictionary<ushort, byte[]> _receivedPieces;

        public MultipartMessage(ushort expectedPieces)
        {
            _expectedPieces = expectedPieces;
            _receivedPieces = new Dictionary<ushort, byte[]>();
        }

        /// <summary>
        /// Counts distinct piece numbers, so a repeated piece does not count twice. With zero
        /// expected pieces the message is complete at once and joins to an empty array.
        /// </summary>
        public bool IsMessageCompleted => _receivedPieces.Count == _expectedPieces;

        public void Add(ushort pieceNo, byte[] piece)
        {
            // With 3 expected pieces, numbers 0, 1 and 2 are accepted and 3 throws.
            if (pieceNo >= _expectedPieces)
            {
                throw new InvalidOperationException($"Received piece {pieceNo}, when allowed numbers are in range 0..{_expectedPieces - 1}");
            }
            // A repeated piece number replaces the earlier bytes.
            _receivedPieces[pieceNo] = piece;
        }

        public byte[] GetJoinedMessage()
        {
            if (!IsMessageCompleted)
            {
                throw new InvalidOperationException("Message not completed");
            }

            var joinedMessage = new byte[_receivedPieces.Values.Sum(s => s.Length)];
            var index = 0;

            // Sorting by piece number restores the order regardless of arrival order: pieces 1, 0,
            // 2 of lengths 4, 2, 3 are copied at offsets 0, 2 and 6 of a 9-byte array.
            foreach (var item in _receivedPieces.OrderBy(o => o.Key))
            {
                item.Value.CopyTo(joinedMessage, index);
                index += item.Value.Length;
            }

            return joinedMessage;
        }
    }
}
