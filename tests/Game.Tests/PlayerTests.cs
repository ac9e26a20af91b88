extern alias part1;
extern alias part3;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs D1-D6: player movement, input and camera.</summary>
    public class PlayerTests
    {
        public PlayerTests() => Scene.Fresh();

        [Fact]
        public void W13Core_follows_the_Player_tagged_object()
        {
            var player = Scene.Object("Player", new Vector3(1, 0, 0), "Player");
            var controller = player.AddComponent<CharacterController>();

            Assert.Same(player.transform, part3::W13Core.PlayerT);
            Assert.Same(GameStat.PlayerT, part3::W13Core.PlayerT);
            Assert.Same(controller, part3::W13Core.CharContrloller);
            part3::W13Core.CharContrloller.Move(new Vector3(0, 0, 2));
            Assert.Equal(new Vector3(1, 0, 2), part3::W13Core.PlayerP);
        }
    }
}
