// Stand-in for Unity's UnityEngine.UI: Text, Image and Button, holding what they show.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public bool raycastTarget = true;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

// UnityEngine.SocialPlatforms: UpgradeManager names the namespace and uses nothing in it.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}
