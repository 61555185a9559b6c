/*
 * Holds one record's values as bindable state; each field marked ObservableProperty gets a
 * generated property that raises ObservableObject change notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using JaltaNix.Data.Models;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt
{
    public partial class CntretipViewModel: ObservableObject
    {

        /// <summary>
        /// The class stays partial so the toolkit's generator can add each property, named with an
        /// upper-case first letter, such as CiaCodigo for ciaCodigo.
        /// </summary>
        [ObservableProperty]
        public string ciaCodigo;

        [ObservableProperty]
        public string tiptip;

        [ObservableProperty]
        public string destip;

        [ObservableProperty]
        public string protip;

        [ObservableProperty]
        public string llatip;

        [ObservableProperty]
        public decimal ordtip;

        [ObservableProperty]
        public char esttip;

        [ObservableProperty]
        public string sectip;

        [ObservableProperty]
        public string cxptip;

        [ObservableProperty]
        public decimal mondeb;

        [ObservableProperty]
        public decimal moncre;

        [ObservableProperty]
        public decimal montip;

        [ObservableProperty]
        public string tipoCuecue;

        /// <summary>
        /// Nullable, so this flag and the next can be true, false or null.
        /// </summary>
        [ObservableProperty]
        public bool? tipoNovistaprevia;

        [ObservableProperty]
        public bool? usarModulosAuxiliares;


        /// <summary>
        /// Only assigning a new collection raises this property's notification; adding items to the
        /// existing one does not.
        /// </summary>
        [ObservableProperty]
        public ICollection<Cntretra> cntretras;

    }
}
