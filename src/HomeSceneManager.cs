/*
 * Background scene manager that reports itself to its base class as the home background scene.
 */
using UnityEngine;

namespace naichilab
{
    public class HomeSceneManager : BackgroundSceneManagerBase
    {
        protected override Scenes GetCurrentScene()
        {
            return Scenes.Background_Home;
        }
    }
}
