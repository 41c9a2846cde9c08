using zenrilor.PreEncjeERP;
using erpLinker_EDI_XML;
using InsERT;
using InsERT.Moria.API;
using InsERT.Moria.Dokumenty;
using InsERT.Moria.Dokumenty.Logistyka;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.DataAccess;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.Products;
using InsERT.Mox.WebApi;
using Microsoft.Data.SqlClient;
using Microsoft.CSharp.RuntimeBinder;
using NexoHelper;
using System.Linq.Expressions;
using System.Resources;
using System.Runtime.CompilerServices;

namespace NexoHelper
{
    public static partial class NexoHelperCore
    {
    }
}
