using System.Collections.Generic;

/// <summary>
/// Fixed-size slot array where null means free. Players keep their slot until removed, so gaps can
/// appear between them.
/// </summary>
internal class Room : IOscSerializable
{
	internal delegate void SimpleCallback();

	internal SimpleCallback onRoomUpdated;

	protected BKNetworkPlayer[] _slots;

	internal Room(int a_slotCount)
	{
		_slots = new BKNetworkPlayer[a_slotCount];
	}

	internal List<BKNetworkPlayer> Players
	{
		get
		{
			List<BKNetworkPlayer> anArray = new List<BKNetworkPlayer>();
			foreach(BKNetworkPlayer player in _slots)
			{
				if(player != null)
					anArray.Add(player);
			}
			return anArray;
		}
	}

	internal int TotalSlots
	{
		get
		{
			return _slots.Length;
		}
	}

	internal int SlotsAvailable
	{
		get
		{
			return TotalSlots - TotalPlayers;
		}
	}

	internal bool HasSlotAvailable
	{
		get
		{
			return TotalPlayers < TotalSlots;
		}
	}

	/// <summary>
	/// First free slot, or -1 when full: slots [A, null, B] give 1.
	/// </summary>
	internal int NextAvailableSlotIndex
	{
		get
		{
			for(int i = 0; i < TotalSlots; ++i)
			{
				if(_slots[i] == null)
					return i;
			}
			return -1;
		}
	}

	internal int TotalPlayers
	{
		get
		{
			int cnt = 0;
			for(int i = 0; i < TotalSlots; ++i)
			{
				if(_slots[i] != null)
				{
					cnt++;
				}
			}
			return cnt;
		}
	}

	internal BKNetworkPlayer GetPlayerAtIndex(int a_index)
	{
		return _slots[a_index];
	}

	internal BKNetworkPlayer GetPlayer(int a_id)
	{
		foreach(BKNetworkPlayer player in _slots)
		{
			if(player != null && player.clientId == a_id)
				return player;
		}
		return null;
	}

	/// <summary>
	/// Clears only the first slot holding that client id. onRoomUpdated fires only when something
	/// was removed.
	/// </summary>
	internal bool RemovePlayer(int a_id)
	{
		bool isPlayerRemoved = false;
		for(int i = 0; i < _slots.Length; ++i)
		{
			if(_slots[i] != null && _slots[i].clientId == a_id)
			{
				isPlayerRemoved = true;
				_slots[i] = null;
				if(onRoomUpdated != null)
				{
					onRoomUpdated();
				}
				break;
			}
		}
		return isPlayerRemoved;
	}

	/// <summary>
	/// Fills the lowest free slot without checking for a duplicate client id. When full, returns
	/// false and fires nothing.
	/// </summary>
	internal bool AddNewPlayer(BKNetworkPlayer a_player)
	{
		int availableIndex = NextAvailableSlotIndex;
		if(availableIndex != -1)
		{
			_slots[availableIndex] = a_player;
			if(onRoomUpdated != null)
			{
				onRoomUpdated();
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes the count, then players in slot order with empty slots skipped, so slot positions are
	/// not kept.
	/// </summary>
	public void OscSerialize(OscWriter a_writer)
	{
		a_writer.Write(TotalPlayers);
		foreach(BKNetworkPlayer player in _slots)
		{
			if(player != null)
				player.OscSerialize(a_writer);
		}
	}

	public void OscDeserialize(OscReader a_reader)
	{
		int charCount = a_reader.ReadInt();
		List<BKNetworkPlayer> players = new List<BKNetworkPlayer>();
		for(int i = 0; i < charCount; ++i)
		{
			BKNetworkPlayer player = new BKNetworkPlayer();
			player.OscDeserialize(a_reader);
			players.Add(player);
		}
		// The new array is sized to the player count, leaving no free slots. Players carry only
		// usernames, and onRoomUpdated is not fired.
		_slots = players.ToArray();
	}
}
