using System;
using System.Runtime.InteropServices;

namespace Kingdee.K3.FIN.ARAP.Capital.DotNetCom
{   
    /// <summary>
    /// C#支持的通过com动态加载的接口，com客户程序加载控件程序时使用
    /// </summary>
    [Guid("79E133DB-3DD6-4264-ADB8-2063F8D3CD16")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IDotNetComUserControl
    {
        /// <summary>
        /// 加载用户控件并将其移动到目标容器中
        /// </summary>
        /// <param name="containerHandle"></param>
        /// <returns></returns>
        [DispId(1)]
        bool AppendToContainerControl(int containerHandle);
        /// <summary>
        /// 更新用户控件布局
        /// </summary>
        /// <returns></returns>
        [DispId(2)]
        bool UpdateLayout();
    }
}
