/*
 * Declares two COM-visible interfaces with fixed GUIDs: one for a control's properties and
 * methods, and one, dispatch-only, carrying Click and DblClick. COM clients reach every member
 * through the DispId given here, so these numbers must stay stable.
 */
namespace Telvovel.XBF.UI.TagGrid
{

/// <summary>
/// With no InterfaceType set, this interface is exposed as dual, so it can be called through its
/// vtable or through IDispatch.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.Guid("5D94E36D-9865-46DA-8EA2-FF6682B01793")]
public interface _XBTagGrid10
{
    [System.Runtime.InteropServices.DispId(1)]
    bool Visible { get; set; }

    [System.Runtime.InteropServices.DispId(2)]
    bool Enabled { get; set; }

    [System.Runtime.InteropServices.DispId(3)]
    int ForegroundColor { get; set; }

    [System.Runtime.InteropServices.DispId(4)]
    int BackgroundColor { get; set; }

    [System.Runtime.InteropServices.DispId(5)]
    System.Drawing.Image BackgroundImage { get; set; }

    [System.Runtime.InteropServices.DispId(6)]
    void Refresh();

    [System.Runtime.InteropServices.DispId(7)]
    bool IsInitialized { get; }

    [System.Runtime.InteropServices.DispId(8)]
    bool IsPDSGSelectable { get; set; }

    [System.Runtime.InteropServices.DispId(9)]
    bool IsProjectSelectable { get; set; }

    /// <summary>
    /// Write-only, like ProjectID: COM clients can set these values but cannot read them back.
    /// </summary>
    [System.Runtime.InteropServices.DispId(10)]
    string PDSG { set; }

    [System.Runtime.InteropServices.DispId(11)]
    int ProjectID { set; }

    /// <summary>
    /// A COM client that omits either argument gets true for it.
    /// </summary>
    [System.Runtime.InteropServices.DispId(12)]
    void Initialize(bool isProjectSelectable = true, bool isPDSGSelectable = true);

    [System.Runtime.InteropServices.DispId(13)]
    void Dispose();
}

[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.Guid("F043132A-89D0-4348-BD80-899BE6175F5A")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
public interface __XBTagGrid10
{
    /// <summary>
    /// These DispIds may repeat those above because each interface has its own set of dispatch ids.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1)]
    void Click();

    [System.Runtime.InteropServices.DispId(2)]
    void DblClick();
}
}
