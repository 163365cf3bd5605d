using UnityEngine;

namespace Assets.scripts_shared.FullScreenSinglManager
{
    public static class MethodExtensionForMonoBehaviourTransform
    {
        /// <summary>
        /// Получить компонент объекта или добавить его, если он отсутствует
        /// </summary>
        /// <typeparam name="T">Тип компонента</typeparam>
        /// <param name="child">Всего лишь child</param>
        public static T GetOrAddComponent<T>(this Component child) where T : Component
        {
            // Unity's == treats destroyed components as null. A component is added only when none
            // is found, so repeated calls add no duplicates.
            var result = child.GetComponent<T>();
            if (result == null)
            {
                result = child.gameObject.AddComponent<T>();
            }
            return result;
        }
    }
}
