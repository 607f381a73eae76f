using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("1.0.1704.2401")]

// 将 ComVisible 设置为 false 使此程序集中的类型
// 对 COM 组件不可见。如果需要从 COM 访问此程序集中的类型，
// 则将 ComVisible 特性设置为 true。
[assembly: ComVisible(false)]
