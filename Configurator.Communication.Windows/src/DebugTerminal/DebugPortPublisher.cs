/*
 * Buffers formatted debug packets for one port and forwards them to the terminal hub in batches.
 * OnNext only enqueues, while a loop started by the constructor drains the queue every 800 ms, at
 * most 100 messages per batch, until the shared token is cancelled.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Communication.Debug;
using Configurator.Base;
using Configurator.Messaging;
using Configurator.Messaging.Models;
using Microsoft.Extensions.Logging;

namespace Configurator.Communication.Windows.DebugTerminal
{
	internal sealed class DebugPortPublisher
	{
		private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();
		private readonly ConcurrentQueue<TerminalMessage> _messageQueue = new();
		private const int MessagePushTimeout = 800;
		private const int MessagesBufferSize = 100;
		private static readonly TimeSpan TimeSpForMessagePublishing = TimeSpan.FromMilliseconds(5000);
		private readonly CancellationToken _cancellationToken;
		private readonly ITerminalHubPublisher _hubPublisher;
		private readonly string _portName;

		public DebugPortPublisher(string portName, ITerminalHubPublisher hubPublisher, CancellationToken cancellationToken)
		{
			_portName = portName;
			_hubPublisher = hubPublisher;
			_cancellationToken = cancellationToken;
			// Not awaited, so the publishing loop runs in the background while the constructor
			// returns.
			PublishMessagesAsync();
		}

		public void OnNext(DebugPacket value)
		{
			// Once the token is cancelled, packets are dropped, because the loop that would drain
			// the queue stops on the same token.
			if (_cancellationToken.IsCancellationRequested)
			{
				Log.LogWarning("Skipping message, operation was cancelled");
				return;
			}
			_messageQueue.Enqueue(FormatPacket(value));
		}

		private async Task PublishMessagesAsync()
		{
			var messages = new List<TerminalMessage>(MessagesBufferSize);
			int messagePushTimeout = MessagePushTimeout;
			while (!_cancellationToken.IsCancellationRequested)
			{
				await Task.Delay(messagePushTimeout, _cancellationToken)
					.ConfigureAwait(false);

				if (_messageQueue.IsEmpty) continue;

				while (messages.Count < MessagesBufferSize && _messageQueue.TryDequeue(out var message))
				{
					messages.Add(message);
				}

				// A full batch means more messages may be waiting, so the next pass skips the
				// delay: 250 queued messages go out as 100 and 100 back to back, then 50, and
				// after that the 800 ms wait resumes.
				messagePushTimeout = messages.Count >= MessagesBufferSize
					? 0
					: MessagePushTimeout;

				Log.LogTrace(
					"Publishing message count: {MessageCount} with following timeout: {Timeout} MS", messages.Count, messagePushTimeout);

				await PublishMessageBunchAsync(messages);
				// The same list is reused for every batch, so it is cleared only after the send
				// has been awaited.
				messages.Clear();
			}

			messages.Clear();
			_messageQueue.Clear();
		}

		private async Task PublishMessageBunchAsync(List<TerminalMessage> messages)
		{
			using CancellationTokenSource tokenSource = CancellationTokenSource.CreateLinkedTokenSource(_cancellationToken);
			// The linked token ends on the publisher's token or after 5000 ms. Errors are logged
			// and the batch is dropped, never rethrown, so the publishing loop keeps running.
			tokenSource.CancelAfter(TimeSpForMessagePublishing);

			try
			{
				await Task.Run(() => _hubPublisher.SendPortMessagesForGroupAsync(_portName, messages), tokenSource.Token);
				if (Log.IsEnabled(LogLevel.Trace))
				{
					Log.LogTrace("{PrependBreak}PUBLISHED MESSAGE BUNCH ({MessageCount}):{AppendBreak}{Messages}", Environment.NewLine,
						messages.Count, Environment.NewLine, string.Join(Environment.NewLine, messages.Select(x => $"{x}")));
				}
			}
			catch (OperationCanceledException)
			{
				Log.LogWarning("Messages (count: {MessageCount}) not published within the allowed timeout {Timeout}MS, skipping", messages.Count,
					(int)TimeSpForMessagePublishing.TotalMilliseconds);
			}
			catch (Exception e)
			{
				Log.LogError(e, "Messages (count: {MessageCount}) not published due error", messages.Count);
			}
		}
		
		private TerminalMessage FormatPacket(DebugPacket packet)
		{
			// Trailing whitespace such as a line ending is trimmed before the message is tagged
			// with this publisher's port name.
			return new TerminalMessage(packet.TimeReceived, packet.Message.TrimEnd(), _portName);
		}
	}
}
