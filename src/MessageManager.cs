using System.Collections.Generic;

/// <summary>
/// Every handler calls MessageReceived first, which reads the sender IP as the leading string.
/// Payload reads must come after it, in the order the matching Send method writes them.
/// </summary>
internal class MessageManager
{
	internal delegate void FloatCallback(float val);
	internal delegate void IntCallback(int val);
	internal delegate void IntBoolCallback(int val, bool isDown);
	internal delegate void MovementCallback(int a_id, EMovementType a_movement, EMovementDirection a_direction);
	internal delegate void NetworkMovementCallback(int a_clientId, EMovementType a_movement, MovementData a_data);
	
	internal Queue<OscMessage> _messagesToRead;
	internal FloatCallback onInputValueReceived;
	internal IntCallback onInputTypeReceived;
	protected string _senderIP = string.Empty;
	protected int _senderID;
	internal IntBoolCallback onKeyCodeUpDownReceived;
	internal NetworkMovementCallback onNetworkMovementReceived;

	internal SimpleCallback onEnterGameplayReceived;
	internal SimpleCallback onExitGameplayReceived;
	internal IntCallback onJoinGameRequestReceived;
	internal IntCallback onJoinSuccessReceived;
	internal SimpleCallback onJoinFailReceived;
	internal SimpleCallback onClientIsInRoomReceived;
	internal SimpleCallback onReadyCheckReceived;
	internal IntCallback onIsReadyReceived;
	internal SimpleCallback onReadyCheckCanceldReceived;
	internal SimpleCallback onStartGameReceived;

	public MessageManager()
	{
		_messagesToRead = new Queue<OscMessage>();
	}

	/// <summary>
	/// Each address string must match the one written by the matching Send method exactly,
	/// including "/keyCodeDowUpClient" and "/hb".
	/// </summary>
	internal void RegisterListeners(int a_clientId)
	{
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/hello", HelloReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/farewell", FarewellReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/welcome", WelcomeReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/fireEvent", EventReceived, a_clientId);
		
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/keyCodeDowUpClient", KeyCodeDownUpReceived, a_clientId);
		
		/** Game events **/
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/enterGameplay", EnterGameplayReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/exitGameplay", ExitGameplayReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/joinRequest", JoinRequestReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/joinSuccess", JoinSuccessReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/joinFail", JoinFailReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/isInRoom", IsInRoomReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/readyCheck", ReadyCheckReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/isReady", IsReadyReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/readyCheckCancel", ReadyCheckCancelReceived, a_clientId);
		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/startGame", StartGameReceived, a_clientId);

		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/movementRecognize", NetworkMovementReceived, a_clientId);

		Singleton<JalleTix>.Instance.NetworkManager.RegisterExternalListener("/hb", HeartbeatReceived, a_clientId);

		// ClientForId may return null; the registration flag is set only when the client exists.
		Osc client = Singleton<JalleTix>.Instance.NetworkManager.ClientForId(a_clientId);
		if(client != null)
		{
			client.isHandlersRegistered = true;
		}
	}

	// Only for processing on Update
	internal void QueueReadMessage(OscMessage a_message)
	{
		// The queue is shared with DoUpdate, so every enqueue and dequeue takes this same lock.
		lock (_messagesToRead) 
		{
			_messagesToRead.Enqueue(a_message);
		}
	}

	/// <summary>
	/// Drains the queue and dispatches through ReadMessageOnMT, so handlers run on the thread that
	/// calls DoUpdate. The lock is held only for each dequeue, not during dispatch, so a slow
	/// handler never blocks enqueueing.
	/// </summary>
	internal void DoUpdate()
	{
		while(_messagesToRead.Count > 0)
		{
			OscMessage message;
			lock (_messagesToRead) 
			{
				message = _messagesToRead.Dequeue();
			}

			Singleton<JalleTix>.Instance.NetworkManager.ReadMessageOnMT(message);
		}
	}

	/// <summary>
	/// The float travels as text in the event's string argument, not as an OSC float.
	/// </summary>
	internal void SendUpdateGesture(float a_value, int a_clientId = -1)
	{
		SendEvent("UpdateGesture", a_value.ToString(), a_clientId);
	}

	/// <summary>
	/// bool.ToString sends "True" or "False" as the event argument.
	/// </summary>
	internal void SendChangeInputType(bool a_isMotion, int a_clientId = -1)
	{
		SendEvent("ChangeInputType", a_isMotion.ToString(), a_clientId);
	}

	/// <summary>
	/// Wire layout is the event key then the string argument; EventReceived reads them in that
	/// order.
	/// </summary>
	internal void SendEvent(string a_eventKey, string a_strArg = "", int a_clientID = -1)
	{
		var message = new OscWriter("/fireEvent");
		message.Write(a_eventKey);
		message.Write(a_strArg);
		Singleton<JalleTix>.Instance.NetworkManager.Send(message,a_clientID);
	}

	/// <summary>
	/// Consumes the leading sender IP and resolves its id. The server looks the client up by IP;
	/// otherwise it is the single MainClient. _senderIP and _senderID stay set for the rest of the
	/// calling handler.
	/// </summary>
	private void MessageReceived(OscReader a_reader)
	{
		_senderIP = a_reader.ReadString();

		_senderID = Singleton<JalleTix>.Instance.NetworkManager.IdForIp(_senderIP);

		Osc client;
		if( Singleton<JalleTix>.Instance.NetworkManager.IsServer )
		{
			client = Singleton<JalleTix>.Instance.NetworkManager.ClientForIp(_senderIP);
		}
		else
		{
			client = Singleton<JalleTix>.Instance.NetworkManager.MainClient;
		}

		if(client != null)
			client.OnMessageReceived();
	}

	/// <summary>
	/// called when we receive an event message.
	/// </summary>
	/// <param name="a_reader">a_reader.</param>
	internal void EventReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);

		string key = a_reader.ReadString();
		string strArg = a_reader.ReadString();

		// Only the string argument is carried; the key selects the listener in EventManager.
		BKEventParameter param = new BKEventParameter();
		param.strArgs = strArg;
		Singleton<JalleTix>.Instance.EventManager.FireEvent(key, param);
	}

	/// <summary>
	/// called when we receive an input value message.
	/// </summary>
	/// <param name="a_reader">a_reader.</param>
	internal void InputValueReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);

		float value = a_reader.ReadFloat();
		if(onInputValueReceived != null)
		{
			onInputValueReceived(value);
		}
	}

	/// <summary>
	/// called when we receive an input type value message.
	/// </summary>
	/// <param name="a_reader">a_reader.</param>
	internal void InputTypeReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);

		int isMotion = a_reader.ReadInt();
		if(onInputTypeReceived != null)
		{
			onInputTypeReceived(isMotion);
		}
	}

	internal void SendHeartbeat(int a_clientId = -1)
	{
		OscWriter message = new OscWriter("/hb");

		Singleton<JalleTix>.Instance.NetworkManager.Send(message, a_clientId);
	}

	/// <summary>
	/// Heartbeat received.
	/// </summary>
	/// <param name="a_reader">a_reader.</param>
	internal void HeartbeatReceived(OscReader a_reader)
	{
		// A heartbeat has no payload. Its only effect is the OnMessageReceived notification in
		// MessageReceived.
		MessageReceived(a_reader);
	}

	internal void SendFarewell(int a_clientId = -1)
	{
		OscWriter message = new OscWriter("/farewell");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message,a_clientId);
	}

	internal void FarewellReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		
		// On the server, a farewell drops only the sending client; on a client, it drops the whole
		// server connection.
		if( Singleton<JalleTix>.Instance.NetworkManager.IsServer )
		{
			Singleton<JalleTix>.Instance.NetworkManager.DisconnectClient(_senderID);
		}
		else
		{
			Singleton<JalleTix>.Instance.NetworkManager.DisconnectFromServer();
		}
	}

	internal void SendHello()
	{
		OscWriter message = new OscWriter("/hello");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message, -1);
	}

	internal void HelloReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);

		// Depends on _senderIP set by MessageReceived just above.
		Singleton<JalleTix>.Instance.NetworkManager.ConnectNewClient(_senderIP);
	}

	internal void SendWelcome(int a_clientId = -1)
	{
		OscWriter message = new OscWriter("/welcome");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message,a_clientId);
	}
	
	/// <summary>
	/// welcome response from the server.
	/// </summary>
	/// <param name="a_reader">a_reader.</param>
	internal void WelcomeReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		Singleton<JalleTix>.Instance.NetworkManager.OnConnectionSucceed();
	}

	internal void SendKeyCode(EInputManageKey a_key, bool a_isDown, int a_clientID = -1)
	{
		var message = new OscWriter("/keyCodeDowUpClient");
		// The key is sent as its int value, then the down flag; KeyCodeDownUpReceived reads an int
		// then a bool.
		message.Write((int)a_key);
		message.Write(a_isDown);
		Singleton<JalleTix>.Instance.NetworkManager.Send(message,a_clientID);
	}

	internal void KeyCodeDownUpReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);

		int val = a_reader.ReadInt();
		bool isDown = a_reader.ReadBool();

		if(onKeyCodeUpDownReceived != null)
		{
			onKeyCodeUpDownReceived(val,isDown);
		}
	}

	internal void SendNetworkMovement(EMovementType a_movement, MovementData a_data, int a_clientId = -1)
	{
		// Movement type as an int, then the serialized MovementData; NetworkMovementReceived reads
		// them back in that order.
		OscWriter message = new OscWriter("/movementRecognize");
		message.Write((int)a_movement);
		message.Write(a_data);

		Singleton<JalleTix>.Instance.NetworkManager.Send(message, a_clientId);
	}

	internal void NetworkMovementReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		EMovementType movement = (EMovementType)a_reader.ReadInt();
		MovementData data = new MovementData();
		// The instance is passed in to be filled; any return value is ignored.
		a_reader.ReadSerializable<MovementData>(data);

		if(onNetworkMovementReceived != null)
		{
			onNetworkMovementReceived(_senderID,movement,data);
		}
	}

	internal void SendEnterGameplay(int a_clientId = -1)
	{
		var message = new OscWriter("/enterGameplay");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message,a_clientId);
	}
	
	internal void EnterGameplayReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		if(onEnterGameplayReceived != null)
		{
			onEnterGameplayReceived();
		}
	}

	internal void SendExitGameplay(int a_clientId = -1)
	{
		var message = new OscWriter("/exitGameplay");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message,a_clientId);
	}
	
	internal void ExitGameplayReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		if(onExitGameplayReceived != null)
		{
			onExitGameplayReceived();
		}
	}

	internal void SendJoinRequest(int a_clientId = -1)
	{
		OscWriter message = new OscWriter("/joinRequest");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message,a_clientId);
	}

	internal void JoinRequestReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		
		if(onJoinGameRequestReceived != null)
		{
			// The requester is identified by its sender id; the message has no payload.
			onJoinGameRequestReceived(_senderID);
		}
	}

	internal void SendJoinSuccess(int a_charIndex, int a_clientId = -1)
	{
		OscWriter message = new OscWriter("/joinSuccess");
		// The character index is the only payload; JoinSuccessReceived reads it back as an int.
		message.Write(a_charIndex);
		Singleton<JalleTix>.Instance.NetworkManager.Send(message,a_clientId);
	}

	internal void JoinSuccessReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		int a_availableCharacter = a_reader.ReadInt();

		if(onJoinSuccessReceived != null)
		{
			onJoinSuccessReceived(a_availableCharacter);
		}
	}

	internal void SendJoinFail(int a_clientId = -1)
	{
		OscWriter message = new OscWriter("/joinFail");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message,a_clientId);
	}

	internal void JoinFailReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		
		if(onJoinFailReceived != null)
		{
			onJoinFailReceived();
		}
	}

	internal void SendIsInRoom()
	{
		OscWriter message = new OscWriter("/isInRoom");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message, -1);
	}

	internal void IsInRoomReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		
		if(onClientIsInRoomReceived != null)
		{
			onClientIsInRoomReceived();
		}
	}

	internal void SendReadyCheck(int a_clientId = -1)
	{
		OscWriter message = new OscWriter("/readyCheck");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message, a_clientId);
	}

	internal void ReadyCheckReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);

		if(onReadyCheckReceived != null)
		{
			onReadyCheckReceived();
		}
	}

	internal void SendIsReady(int a_clientId = -1)
	{
		OscWriter message = new OscWriter("/isReady");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message, a_clientId);
	}

	internal void IsReadyReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);

		if(onIsReadyReceived != null)
		{
			// Ready state is tied to the sender id; the message carries nothing else.
			onIsReadyReceived(_senderID);
		}
	}

	internal void SendReadyCheckCancel(int a_clientId = -1)
	{
		OscWriter message = new OscWriter("/readyCheckCancel");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message, a_clientId);
	}

	internal void ReadyCheckCancelReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		
		if(onReadyCheckCanceldReceived != null)
		{
			onReadyCheckCanceldReceived();
		}
	}
	
	internal void SendStartGame(int a_clientId = -1)
	{
		OscWriter message = new OscWriter("/startGame");
		Singleton<JalleTix>.Instance.NetworkManager.Send(message, a_clientId);
	}

	internal void StartGameReceived(OscReader a_reader)
	{
		MessageReceived(a_reader);
		
		if(onStartGameReceived != null)
		{
			onStartGameReceived();
		}
	}
}
