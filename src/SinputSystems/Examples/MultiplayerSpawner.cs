using UnityEngine;

namespace SinputSystems.Examples
{
	/// <summary>
	/// Example script for spawning new players when a button is pressed.
	/// Note: This simply spawns players in, it does not handle player limits/etc.
	/// </summary>
	public class MultiplayerSpawner : MonoBehaviour
	{
		/// <summary> Prefab of the example player to spawn </summary>
		public GameObject playerPrefab;

		private void Start()
		{
			
		}

		// Update is called once per frame
		void Update ()
		{
			// Check if any input is pressing Join, and get the slot the join input came from.
			InputDeviceSlot joinedPlayerSlot = Sinput.GetSlotPress("Join");
			// If the slot received wasn't any(i.e. wasn't no slot)
			if (joinedPlayerSlot != InputDeviceSlot.any)
			{
				// Spawn a new player
				GameObject newPlayer = Instantiate(playerPrefab);
				// Set a random spawn position
				newPlayer.transform.position = new Vector3(Random.Range(-4f, 4f), 3, Random.Range(-4f, 4f));
				// Set the players new slot to the slot we received from the input
				newPlayer.GetComponent<MultiplayerPlayer>().playerSlot = joinedPlayerSlot;
			}
		}
	}
}
