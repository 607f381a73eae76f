using System;

namespace Commom.Helper
{
    /// <summary>
    /// Static events hold their subscribers until they unsubscribe. Handlers run synchronously on
    /// the raising thread, and raising with no subscribers does nothing.
    /// </summary>
    public static class EventHelper
    {
        /// <summary>
        /// 语言变化刷新后，触发事件
        /// </summary>
        public static event Action ChangeLanguage;

        /// <summary>
        /// 刷新事件
        /// </summary>
        public static event Action RefreshTitle;

        /// <summary>
        /// 返回原来界面的事件
        /// </summary>
        public static event Action NavigateBack;

        /// <summary>
        /// 触发语言切换事件
        /// </summary>
        public static void RaiseChangeLanguageEvent()
        {
            ChangeLanguage?.Invoke();
        }

        /// <summary>
        /// 刷新标题
        /// </summary>
        public static void RaiseRefreshTitleEvent()
        {
            RefreshTitle?.Invoke();
        }

        /// <summary>
        /// 设置界面返回上个界面
        /// </summary>
        public static void RaiseNavigateBackEvent()
        {
            NavigateBack?.Invoke();
        }
    }
    
}
