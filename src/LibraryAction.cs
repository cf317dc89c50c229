/*
 * Base for the library actions: it passes Guid.Empty to exnBaseAction and falls back to
 * ExnAppServices.InstanceServices when services is null.
 */
using System;

using exnLib;
using exnLib.exnServices;
using HostServices;

namespace bralaTo
{
    public class LibraryAction : exnBaseAction
    {

        public LibraryAction(Services services): base(Guid.Empty)
        {
            Services = services == null ? ExnAppServices.InstanceServices : services;
        }

        public override Services Services { get; set; }
    }
}
