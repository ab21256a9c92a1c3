using System;
using CommLib.Messages;
namespace CommLib
{
	public class MessageArgs: EventArgs
	{
		private ApplicationDataUnit message;
		
		public MessageArgs(ApplicationDataUnit message)
		{
			this.message = message;
		}

		public ApplicationDataUnit Message
		{
			get
			{
				return message;
			}
		}

	}
}
