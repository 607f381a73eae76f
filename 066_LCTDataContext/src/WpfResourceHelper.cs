/*
 * Merges a shared WPF resource dictionary into the application-level resources once, guarded by a
 * lock and a static flag, and requires a WPF Application to exist first.
 */
using System;
using System.Windows;

namespace LCTDataContext
{
    /// <summary>
    /// 插件内 WPF 资源合并：通过绝对 URI 引用共享的资源字典。
    /// </summary>
    internal static class WpfResourceHelper
    {
        private const string ResourcesDictionaryUri = "pack://application:,,,/Common.Resources;component/ResourcesDictionary.xaml";

        /// <summary>
        /// Serialises concurrent callers so that the check-then-add below cannot add the dictionary
        /// twice.
        /// </summary>
        private static readonly object _resourcesLock = new object();
        /// <summary>
        /// Set once the dictionary is present, whether it was added here or found already merged.
        /// Later calls then return without scanning.
        /// </summary>
        private static bool _resourcesMerged;

        /// <summary>
        /// 确保应用级（Application.Current.Resources）资源字典已引入 ResourcesDictionary.xaml。
        /// </summary>
        internal static void EnsureMergedResources()
        {
            // Checked before the lock is taken, so calls made before the application exists throw
            // and leave the flag unset.
            if (Application.Current == null)
            {
                throw new InvalidOperationException("请先调用 InitHelper.InitApplication 初始化 WPF 应用");
            }

            lock (_resourcesLock)
            {
                if (_resourcesMerged)
                {
                    return;
                }

                var appResources = Application.Current.Resources;
                // A missing application dictionary is created so the merge has a target.
                if (appResources == null)
                {
                    Application.Current.Resources = new ResourceDictionary();
                    appResources = Application.Current.Resources;
                }

                // 宿主可能经其他路径也合入过同一字典，避免重复。
                foreach (ResourceDictionary merged in appResources.MergedDictionaries)
                {
                    // Matches on the Source URI text, ignoring case, so a dictionary added through
                    // another path counts as already merged.
                    if (merged != null
                        && merged.Source != null
                        && string.Equals(merged.Source.ToString(), ResourcesDictionaryUri, StringComparison.OrdinalIgnoreCase))
                    {
                        _resourcesMerged = true;
                        return;
                    }
                }

                // Adds a new dictionary loaded from the absolute pack URI.
                appResources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri(ResourcesDictionaryUri, UriKind.Absolute)
                });

                _resourcesMerged = true;
            }
        }
    }
}
