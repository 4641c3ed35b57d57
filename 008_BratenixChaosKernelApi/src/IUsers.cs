/*
 * Declares a dual COM interface, callable both early-bound and through IDispatch, for a collection
 * of IUser items that .NET code can also enumerate and use as an ICollection<IUser>.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [System.Runtime.InteropServices.GuidAttribute("02585B85-959B-4942-BCB3-73F5CC28BC9E")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)] 
    [System.Runtime.InteropServices.ComVisible(true)] 
    public interface IUsers : IEnumerable, ICollection<Bratenix.ChaosKernel.Api.IUser>
    {
        /// <summary>
        /// DispId 0 marks the indexer as the default member, so late-bound callers can index the
        /// collection without naming it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        new  Bratenix.ChaosKernel.Api.IUser this[int index] { get; }

        /// <summary>
        /// Redeclaring Count with new gives it its own dispatch id instead of the inherited one.
        /// </summary>
        [System.Runtime.InteropServices.DispId(257)]
        new int Count { get; }

        [System.Runtime.InteropServices.DispId(258)]
        Bratenix.ChaosKernel.Api.IConnection Parent { get; }

        [System.Runtime.InteropServices.DispId(259)]
        Bratenix.ChaosKernel.Api.IDocManager DocManager { get; }

        [System.Runtime.InteropServices.DispId(260)]
        Bratenix.ChaosKernel.Api.IConnection Connection { get; }

        [System.Runtime.InteropServices.DispId(261)]
        Bratenix.ChaosKernel.Api.IUser Add(string Sign, string Password);

        [System.Runtime.InteropServices.DispId(262)]
        Bratenix.ChaosKernel.Api.IUser Find(string SignToFind);

        [System.Runtime.InteropServices.DispId(263)]
        void Refresh();
    }
}
