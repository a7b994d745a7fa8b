/*
 * A ListView for invoice detail lines in which each row keeps its data twice: as visible sub-item
 * text and as a Model_ItemsTag serialized to JSON in Tag. Every edit deserializes the tag, changes
 * it and writes it back. AddRow turns a goods row into a discounted row and inserts a zero-valued
 * discount row right after it, then calls AddRebate2Discount to apply the rebate.
 * AddRebate2Discount can be called again on an existing pair to add more rebate, and
 * RemoveRebateRow takes the discount row's index to undo the pair. A discount row must sit
 * directly below its goods row, because all three methods locate rows by index ±1.
 */
using System.Globalization;
using System.Windows.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;

namespace Kingdee.K3.FinARAP.Invoice
{
    /// <summary>
    /// 发票明细列表。各行Tag为Model_ItemsTag的JSON，列依次为：名称、规格型号、单位、数量、单价、金额、税率%、税额。
    /// 返利以折扣行（行性质1）记在商品行（行性质2，被折扣）之后，金额、税额为负。
    /// </summary>
    public class ListViewEx : ListView
    {
        /// <summary>
        /// 只读（电子发票红冲时明细不可改）
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// 在第index行商品行之后插入返利（折扣）行，该商品行改为被折扣行
        /// </summary>
        public void AddRow(int index, string amount, ConstInfo.RebateAmtType amtType, ConstInfo.PriceShowType priceType)
        {
            // index must point to a goods row whose Tag holds JSON; a null Tag throws on ToString.
            ListViewItem goods = Items[index];
            Model_ItemsTag goodsTag = JsonHelper.JsonToObject<Model_ItemsTag>(goods.Tag.ToString());
            goodsTag.FInvRowType = "2";
            goods.Tag = JsonHelper.ObjectToJson(goodsTag);

            // The discount tag is a copy of the just-updated goods tag, so it keeps the goods
            // fields that are not overwritten below.
            Model_ItemsTag tag = JsonHelper.JsonToObject<Model_ItemsTag>(goods.Tag.ToString());
            tag.FInvRowType = "1";
            tag.FAmount = "0";
            tag.FAmountIncludeTax = "0";
            tag.FAuxPrice = "";
            tag.FPrice = "";
            ListViewItem item = new ListViewItem(goods.Text);
            item.ForeColor = goods.ForeColor;
            // Five blank columns come first so that the tax rate lands in column 6 and the tax in
            // column 7, where AddRebate2Discount reads them.
            foreach (string name in new[] { "FType", "FUnit", "FQty", "FAuxPrice", "FAmount" })
            {
                item.SubItems.Add("").Name = name;
            }
            item.SubItems.Add(goods.SubItems[6].Text).Name = "FTaxRate";
            item.SubItems.Add("0").Name = "FTaxAmount";
            item.Tag = JsonHelper.ObjectToJson(tag);
            // The row is inserted before AddRebate2Discount is called, because that method reads
            // the discount row at index + 1.
            Items.Insert(index + 1, item);
            AddRebate2Discount(index, amount, amtType, priceType);
        }

        /// <summary>
        /// 把返利金额加到第index行商品行后面的折扣行上
        /// </summary>
        public void AddRebate2Discount(int index, string amount, ConstInfo.RebateAmtType amtType, ConstInfo.PriceShowType priceType)
        {
            ListViewItem goods = Items[index];
            ListViewItem discount = Items[index + 1];
            Model_ItemsTag tag = JsonHelper.JsonToObject<Model_ItemsTag>(discount.Tag.ToString());
            decimal rate;
            // If the rate text does not parse, rate stays 0, so the rebate carries no tax. A rate
            // of "13" becomes 0.13.
            decimal.TryParse(goods.SubItems[6].Text, NumberStyles.Number, CultureInfo.InvariantCulture, out rate);
            rate /= 100;
            decimal rebate = decimal.Parse(amount, CultureInfo.InvariantCulture);
            // 含税返利拆出不含税额与税额；不含税返利加上税额
            decimal rebateAmount = amtType == ConstInfo.RebateAmtType.IncludeTax
                ? DecimalHelper.CutDecimalWithNZero(rebate / (1 + rate), 2) : rebate;
            decimal rebateTax = amtType == ConstInfo.RebateAmtType.IncludeTax
                ? rebate - rebateAmount : DecimalHelper.CutDecimalWithNZero(rebate * rate, 2);

            // The rebate is subtracted from the discount row's current amount and tax, so calls
            // accumulate. Starting from 0, the 113-with-tax example gives an amount of −100.00, a
            // tax of −13.00 and −113.00 including tax, and a second identical call doubles these
            // figures.
            decimal discountAmount = decimal.Parse(tag.FAmount, CultureInfo.InvariantCulture) - rebateAmount;
            decimal discountTax = decimal.Parse(discount.SubItems[7].Text, CultureInfo.InvariantCulture) - rebateTax;
            tag.FAmount = discountAmount.ToString("0.00", CultureInfo.InvariantCulture);
            tag.FAmountIncludeTax = (discountAmount + discountTax).ToString("0.00", CultureInfo.InvariantCulture);
            // 折扣行的数量为商品行数量的相反数，单价由金额反算
            decimal qty;
            // If the quantity is 0 or unparsable, the discount quantity and price are left as they
            // were. With a quantity of 10, the discount quantity becomes "-10" and the price is
            // −100 / −10 = 10, cut to KPriceDecimal places.
            if (decimal.TryParse(goods.SubItems[3].Text, NumberStyles.Number, CultureInfo.InvariantCulture, out qty) && qty != 0)
            {
                tag.FDisQuantity = (-qty).ToString(CultureInfo.InvariantCulture);
                tag.FDisAuxPrice = DecimalHelper.CutDecimalWithNZero(discountAmount / -qty, ConstInfo.KPriceDecimal).ToString(CultureInfo.InvariantCulture);
            }
            discount.Tag = JsonHelper.ObjectToJson(tag);
            // The amount column shows either the with-tax or the without-tax amount, depending on
            // priceType, while the tax column always shows the tax.
            discount.SubItems[5].Text = priceType == ConstInfo.PriceShowType.IncludeTax ? tag.FAmountIncludeTax : tag.FAmount;
            discount.SubItems[7].Text = discountTax.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 删除第index行返利行，其商品行恢复为正常行
        /// </summary>
        public void RemoveRebateRow(int index)
        {
            // index is the discount row. After RemoveAt, its goods row sits at index − 1; for
            // index 0 this becomes −1 and throws.
            Items.RemoveAt(index);
            ListViewItem goods = Items[index - 1];
            Model_ItemsTag goodsTag = JsonHelper.JsonToObject<Model_ItemsTag>(goods.Tag.ToString());
            // "0" marks an ordinary row, alongside "1" for a discount row and "2" for a discounted
            // row.
            goodsTag.FInvRowType = "0";
            goods.Tag = JsonHelper.ObjectToJson(goodsTag);
        }
    }
}
