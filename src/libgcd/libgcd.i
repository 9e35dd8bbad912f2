/* SWIG interface of libgcd: makes libgcd_wrap.cxx and libgcdPINVOKE.cs at build time. */
%module libgcd

%{
#include "libgcd.h"
%}

%exception {
    try {
        $action
    } catch (GCDException& e) {
        SWIG_CSharpSetPendingException(SWIG_CSharpApplicationException, e.what());
        return $null;
    }
}

/* Made by the library's caller; C# only hands them on. */
%ignore HistogramsClass;
%ignore DataSourceListClass;
%ignore FISRuleSet;
%ignore GCDException::what;

%include "libgcd.h"
