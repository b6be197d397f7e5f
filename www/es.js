// The CodeMirror 5 mode "es-abacus" (addon/mode/simple.js) for Abacus programs in the syntax that
// MiniC's IO.ParseAbacusProgram reads: // comments, #const NAME VALUE lines, "label :" before an
// instruction, the instruction names of IO.ParseAbacusInstr, registers $0..$7 and numbers.
CodeMirror.defineSimpleMode("es-abacus", {
  start: [
    {regex: /\/\/.*/, token: "comment"},
    {regex: /(#const)(\s+)(\w+)/, token: ["meta", null, "def"]},
    {regex: /\s*[\w.]+\s*:/, sol: true, token: "tag"},
    {regex: /(?:addiu|addi|addu|add|subiu|subi|subu|sub|muliu|muli|mulu|mul|diviu|divi|divu|div|modiu|modi|modu|mod|sltu|slt|sleu|sle|sgtu|sgt|sgeu|sge|seq|sne|and|or|xor|neg|sft|ldi|ld|sti|st|movr|mov|ovf|ll|sc|sync|bez|bnz|bltu|blt|bleu|ble|bgtu|bgt|bgeu|bge|jmp|j|nop)\b/, token: "keyword"},
    {regex: /\$[0-7]\b/, token: "variable-2"},
    {regex: /-?\d+\b/, token: "number"},
    {regex: /\w+/, token: null}
  ]
});
