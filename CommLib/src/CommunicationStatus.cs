using System;

using CommLib.Messages;

namespace CommLib
{
	/// <summary>
	/// Counters and last messages for one link. Setting either last-message property raises its
	/// event synchronously on the caller's thread.
	/// </summary>
	public class CommunicationStatus
	{
		private long numberOfMessagesSent;
		private long numberOfMessagesReceived;
		private long numberOfSendErrors;
		private long numberOfReceiveErrors;
		private DateTime communicationStartTime;
		private DateTime communicationEndTime;
		private ApplicationDataUnit lastSentMessage;
		private ApplicationDataUnit lastReceivedMessage;
		
		public delegate void MessageHandler(object sender,MessageArgs e);

		public event MessageHandler MessageSended;
		public event MessageHandler MessageReceived;
		public long NumberOfMessagesSent
		{
			get
			{
				return numberOfMessagesSent;
			}

			set
			{
				numberOfMessagesSent = value;
			}
		}

		public long NumberOfMessagesReceived
		{
			get
			{
				return numberOfMessagesReceived;
			}
			set
			{
				numberOfMessagesReceived = value;
			}
		}

		public long NumberOfSendErrors
		{
			get
			{
				return numberOfSendErrors;
			}

			set
			{
				numberOfSendErrors = value;
			}
		}
		public long NumberOfReceiveErrors
		{
			get
			{
				return numberOfReceiveErrors;
			}

			set
			{
				numberOfReceiveErrors = value;
			}
		}
		public DateTime CommunicationStartTime
		{
			get
			{
				return communicationStartTime;
			}

			set
			{
				communicationStartTime = value;
			}
		}
		public DateTime CommunicationEndTime
		{
			get
			{
				return communicationEndTime;
			}

			set
			{
				communicationEndTime = value;
			}
		}
		public ApplicationDataUnit LastSentMessage
		{
			get
			{
				return lastSentMessage;
			}

			set
			{
				lastSentMessage = value;
				// The event fires on every set, including when the value is null.
				MessageArgs e= new MessageArgs(lastSentMessage);
				if(MessageSended!=null)
				{
					MessageSended(this,e);
				}
			}
		}
		public ApplicationDataUnit LastReceivedMessage
		{
			get
			{
				return lastReceivedMessage;
			}

			set
			{
				lastReceivedMessage = value;
				MessageArgs e= new MessageArgs(lastReceivedMessage);
				if(MessageReceived!=null)
				{
					MessageReceived(this,e);
				}
			}
		}
	}
}
