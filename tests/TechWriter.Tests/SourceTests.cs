using System.Collections.Generic;
using System.Data;
using System.IO;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Database;
using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class SourceTests
	{
		public static Source Sample(string type)
		{
			Source source = ProductConfiguration.CreateSource(type);
			if (source is AccessSource)
			{
				((AccessSource)source).AccessFile = Path.Combine(TestHost.Databases, "Sales-data.mdb");
			}
			else if (source is SqlServerSource)
			{
				((SqlServerSource)source).ServerName = "localhost";
				((SqlServerSource)source).DatabaseName = "Sales";
			}
			else
			{
				((OracleSource)source).DataSource = "ORCL";
			}
			source.Name = type + " sample";
			return source;
		}

		private static SourceItem Find(List<SourceItem> items, string type, string name)
		{
			return Assert.Single(items, delegate(SourceItem i) { return i.Type == type && i.Name == name; });
		}

		[Fact]
		public void SqlServerSourceReadsItsCatalog()
		{
			Source source = Sample("SqlServer");
			source.Load(null);

			SourceItem orders = Find(source.Items, Source.Table, "Orders");
			Assert.Equal("Orders placed by customers.", orders.Description);
			SourceItem total = Find(orders.Items, Source.Column, "Total");
			Assert.Equal("money", total.DataType);
			Assert.False(total.Nullable);
			Assert.Equal("Order total in dollars.", total.Description);
			Assert.Equal("(getdate())", Find(orders.Items, Source.Column, "OrderDate").Default);
			Assert.Equal("OrderDate", Find(orders.Items, "Index", "IX_Orders_OrderDate").Definition);
			Assert.Equal("CustomerID references Customers.CustomerID", Find(orders.Items, "Foreign Key", "FK_Orders_Customers").Definition);
			Assert.Equal("([Total]>=(0))", Find(orders.Items, "Check Constraint", "CK_Orders_Total").Definition);
			Assert.Contains("AFTER INSERT", Find(orders.Items, "Trigger", "trOrders_Audit").Definition);
			Assert.Equal(new[] { "Customers", "Orders" }, Find(source.Items, Source.View, "CustomerOrders").References);
			SourceItem procedure = Find(source.Items, Source.Procedure, "GetCustomerOrders");
			SourceItem parameter = Find(procedure.Items, Source.Parameter, "@OrderCount");
			Assert.Equal("INOUT", parameter.Direction);
			Assert.Equal("The customer whose orders are counted.", Find(procedure.Items, Source.Parameter, "@CustomerID").Description);
		}

		[Fact]
		public void OracleSourceReadsItsCatalog()
		{
			Source source = Sample("Oracle");
			source.Load(null);

			SourceItem employees = Find(source.Items, Source.Table, "EMPLOYEES");
			Assert.Equal("Everyone the company employs.", employees.Description);
			Assert.Equal("VARCHAR2(80)", Find(employees.Items, Source.Column, "NAME").DataType);
			Assert.True(Find(employees.Items, Source.Column, "SALARY").Nullable);
			Assert.Equal("", Find(employees.Items, "Index", "IX_EMPLOYEES_NAME").DataType);
			Assert.Equal("Unique", Find(employees.Items, "Index", "PK_EMPLOYEES").DataType);
			Assert.Equal("DEPARTMENT_ID references DEPARTMENTS.DEPARTMENT_ID", Find(employees.Items, "Foreign Key", "FK_EMP_DEPT").Definition);
			Assert.Equal("SALARY >= 0", Assert.Single(employees.Items, delegate(SourceItem i) { return i.Type == "Check Constraint"; }).Definition);
			Find(employees.Items, "Trigger", "TRG_EMP_SALARY");
			Assert.Equal(new[] { "DEPARTMENTS", "EMPLOYEES" }, Find(source.Items, Source.View, "EMP_DETAILS").References);
			SourceItem procedure = Find(source.Items, Source.Procedure, "RAISE_SALARY");
			Assert.StartsWith("PROCEDURE RAISE_SALARY", procedure.Definition);
			Assert.Equal("OUT", Find(procedure.Items, Source.Parameter, "P_NEW_SALARY").Direction);
		}

		[Fact]
		public void AccessSourceReadsItsCatalog()
		{
			AccessSource source = (AccessSource)Sample("Access");
			source.Load(null);

			Assert.Equal(new[] { "Products", "Sales" }, source.Items.FindAll(delegate(SourceItem i) { return i.Type == Source.Table; }).ConvertAll(delegate(SourceItem i) { return i.Name; }));
			SourceItem sales = Find(source.Items, Source.Table, "Sales");
			Assert.Equal(new[] { "SaleID", "ProductID", "SaleDate", "Quantity" }, sales.Items.FindAll(delegate(SourceItem i) { return i.Type == Source.Column; }).ConvertAll(delegate(SourceItem i) { return i.Name; }));
			Assert.Equal("Date", Find(sales.Items, Source.Column, "SaleDate").DataType);
			Assert.Equal("ProductID references Products.ProductID", Find(sales.Items, "Foreign Key", "ProductsSales").Definition);
			Assert.Equal("Unique", Find(sales.Items, "Index", "PrimaryKey").DataType);
			Assert.Equal(new[] { "Products", "Sales" }, Find(source.Items, Source.View, "ProductSales").References);
			Assert.Equal("IN", Find(Find(source.Items, Source.Procedure, "SalesSince").Items, Source.Parameter, "[StartDate]").Direction);
			Assert.DoesNotContain("Jet OLEDB:System Database", source.ConnectionString);

			source.WorkGroupFile = Path.Combine(TestHost.Databases, "Security.mdw");
			source.UserName = "admin";
			source.Password = "secret";
			Assert.Contains("Jet OLEDB:System Database=", source.ConnectionString);
			Assert.Contains("User ID=admin", source.ConnectionString);
			source.Load(null);
		}

		[Theory]
		[InlineData("SqlServer", "Cannot open database \"Nowhere\"")]
		[InlineData("Oracle", "ORA-12154")]
		[InlineData("Access", "Could not find file")]
		public void AMissingDatabaseGivesADataException(string type, string message)
		{
			Source source = Sample(type);
			if (source is SqlServerSource)
			{
				((SqlServerSource)source).DatabaseName = "Nowhere";
			}
			else if (source is OracleSource)
			{
				((OracleSource)source).DataSource = "NOWHERE";
			}
			else
			{
				((AccessSource)source).AccessFile = "/nowhere/missing.mdb";
			}
			DataException error = Assert.Throws<DataException>(() => source.Load(null));
			Assert.Contains(message, error.Message);
		}

		[Fact]
		public void SqlServerSignInGoesIntoTheConnection()
		{
			SqlServerSource source = (SqlServerSource)Sample("SqlServer");
			Assert.Contains("Integrated Security=SSPI", source.ConnectionString);
			source.IntegratedSecurity = false;
			source.UserName = "sa";
			source.Password = "pw";
			Assert.Contains("User ID=sa;Password=pw", source.ConnectionString);
			source.Load(null);
			Assert.NotEmpty(source.Items);
		}
	}
}
