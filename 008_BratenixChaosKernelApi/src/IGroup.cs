/*
 * Dual COM interface for one user group: a settable name and description, its members, links to
 * the parent groups collection, document manager and connection, and calls to test membership,
 * refresh and delete it.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identity that COM clients bind to, so changing it breaks callers
    /// built against it.
    /// </summary>
    [Guid("76FC3D92-D979-4BC2-A05A-941059D1AC23"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IGroup
    {
        [DispId(0x101)]
        string Name {get;set;}
        [DispId(0x102)]
        IGroups Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager{get;}
        [DispId(0x104)]
        IConnection Connection{get;}
        [DispId(0x105)]
        string Description{get;set;}
        [DispId(0x106)]
        IMembers Members{get;}
        [DispId(0x107)]
        bool IsAdministrator();
        [DispId(0x108)]
        bool IsBuiltIn();
        /// <summary>
        /// HasMember is also on IMembers with the same IUser argument.
        /// </summary>
        [DispId(0x109)]
        bool HasMember(IUser User);
        [DispId(0x110)]
        void Refresh();
        [DispId(0x111)]
        void Delete();
    }
}
